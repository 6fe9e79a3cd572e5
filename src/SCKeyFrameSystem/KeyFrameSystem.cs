/*
 * Drives camera playback from a list of shots. Data goes into the shot manager, and one shot at a
 * time is unpacked into separate position, velocity, look-at, field-of-view, date-time and
 * preferences managers. Each frame, UpdateState advances global time, switches shot when needed
 * and updates world time and transitions. UpdateValues then evaluates the camera from the shot
 * time that UpdateState set.
 */
using System;
using System.Linq;

namespace SCKeyFrameSystem
{
    /// <summary>
    /// Helper System for managing state and keyframes
    /// </summary>
    public class KeyFrameSystem
    {
        CameraShotManager			mShotManager;
        TransitionManager           mTransitionManager;
        PositionManager				mPositionManager;
        VelocityManager				mVelocityManager;
        LookAtManager				mLookAtManager;	
        FOVManager					mFOVManager;
        DateTimeManager				mDateTimeManager;	
        PreferencesManager			mPreferencesManager;	

        
        CameraShot                          mCurrentShot;
        int                                 miCurrentShotIndex;
        
        /// <summary>
        /// Global time across all shots, held inside the span of the current shot by
        /// setShotTimeElapsed.
        /// </summary>
        double                                mdTimeElapsed;              // 64 bits
        /// <summary>
        /// Time inside the current shot, offset by the shot's transitionInTimeStart; the property
        /// managers evaluate at this time.
        /// </summary>
        double                                mdShotTimeElapsed;          // 64 bits
        
        /// Flags
        bool					mbIsFinished;
        /// <summary>
        /// Makes the first UpdateState evaluate time zero without advancing.
        /// </summary>
        bool					mbFirstUpdate;
        bool					mbAboutToFinish;
        bool                    mbShotChangedThisFrame;
        
        float					mfSpeed;
        TransitionManager.TransitionInfo    mTransitionInfo;
        // Accumulated totals from subsystems
        Vector3Double				mvPosition;             // 192 bits
        UnityEngine.Quaternion      mvLookAtAngle;          // 128 bits
        double                      mdWorldTime;            // 64 bits
        float						mfFOV;                  // 32 bits
        int							miPreferences;

        
        public KeyFrameSystem()
        {
            mShotManager = new CameraShotManager(); 
            // Velocity and position managers are linked both ways, and the look-at manager is
            // given the position manager, so all three work on the same keyframes.
            mTransitionManager = new TransitionManager(mShotManager);
            mPositionManager = new PositionManager();
            mVelocityManager = new VelocityManager(mPositionManager);
            mPositionManager.velocityManager = mVelocityManager;
            mLookAtManager = new LookAtManager(mPositionManager);
            mFOVManager = new FOVManager();
            mDateTimeManager = new DateTimeManager();
            mPreferencesManager = new PreferencesManager();
            
            Reset();	
        }
        
        public PositionManager positionManager 
        {
            get { return mPositionManager;	}
        }
 
        public VelocityManager velocityManager
        {
        	get { return mVelocityManager;	}	
        }
 
        public bool isFinished
        {
            get { return mbIsFinished; }
        }
        
        public Vector3Double position
        {
            get { return mvPosition; }
        }
        
        public UnityEngine.Quaternion lookAtAngle
        {
            get { return mvLookAtAngle; }
        }
        
        public double worldTime
        {
            get { return mdWorldTime; }
        }
        
        public double shotProgress
        {
        	// Divides by the current shot's duration; mCurrentShot stays null until loadShot
        	// succeeds.
        	get { return (mdShotTimeElapsed/mCurrentShot.shotDuration); }
        }
        
        

        
        public float fov 
        {
            get { return mfFOV; }
        }
        
        private void clearPath()
        {
            mShotManager.DeleteAll();          
            Reset();
        }
        
        /// <summary>
        /// Clears playback state and empties the property managers but keeps the shots; clearPath
        /// removes those as well.
        /// </summary>
        public void Reset()
        {
            mCurrentShot = null;
            miCurrentShotIndex = 0;
            mdTimeElapsed = 0.0;
            mdShotTimeElapsed = 0.0;
            
            mbIsFinished = false;
            mbFirstUpdate = true;
            mbAboutToFinish = false;
            
            mfSpeed = 1.0f;
                          
            restoreDefaultSettings();
            emptyKeyFrameManagers();
        }
        
        
        
        private void restoreDefaultSettings()
        {            
            mPositionManager.RestoreDefaults();
            mLookAtManager.RestoreDefaults();
            mFOVManager.RestoreDefaults();
            mDateTimeManager.RestoreDefaults();
            mPreferencesManager.RestoreDefaults();
        }
        
        private void emptyKeyFrameManagers()
        {            
            mPositionManager.Clear();
            mLookAtManager.Clear();
            mVelocityManager.Clear();
            mFOVManager.Clear();
            mDateTimeManager.Clear();
            mPreferencesManager.Clear();
        }
        
        /// <summary>
        /// A missing shot, including index -1 for a time past the end, only raises the finish flag
        /// and returns false. The previous shot's keyframes, index and mCurrentShot stay in place.
        /// </summary>
        private bool loadShot(int shotIndex)
        {
            CameraShot shot = mShotManager.GetShotAtIndex(shotIndex);

            if(shot == null)
            {
                mbAboutToFinish = true;
                return false;
            }

            emptyKeyFrameManagers();
            restoreDefaultSettings();
            miCurrentShotIndex = shotIndex;

            foreach(KFPosition keyframe in shot.positionKeyframeList)
            {
                mPositionManager.AddKeyFrame( keyframe );
            }

            // Keyframe types without a case here, Position among them, are not added from this
            // list.
            foreach( KeyFrame keyframe in shot.keyframeList )
            {
                switch( keyframe.type )
                {
                    case KeyFrame.Type.Velocity :
                        mVelocityManager.AddKeyFrame( keyframe );
                        break;
                    case KeyFrame.Type.FOV :
                        mFOVManager.AddKeyFrame( keyframe );
                        break;
                    case KeyFrame.Type.DateTime :
                        mDateTimeManager.AddKeyFrame( keyframe );
                        break;
                    case KeyFrame.Type.LookAt :
                        mLookAtManager.AddKeyFrame( keyframe );
                        break;
                    case KeyFrame.Type.Settings :
                        mPreferencesManager.AddKeyFrame( keyframe );
                        break;
                }
            }
            
            // we are ready to calculate our path though
            mPositionManager.CalculateDistancesBetweenPositions();

            mCurrentShot = shot;

            return true;
        }
        
        
        private void updateShot()
        {
            // With shots of 5 and 3 and a global time of 9, the index is -1, the load fails and
            // index 1 stays current. The shot time is then clamped to 3, which pulls the global
            // time back to 8, the end of the last shot. mbShotChangedThisFrame is set even when
            // the load fails.
            int shotIndex = mShotManager.GetShotIndexAtTimeElapsed(mdTimeElapsed);
            
            if(shotIndex != miCurrentShotIndex)
            {
                loadShot( shotIndex);
                mbShotChangedThisFrame = true;
            }
            
            setShotTimeElapsed(mShotManager.CurrentShotTimeAtTimeElapsed(miCurrentShotIndex, mdTimeElapsed));                      
        }
        
        
        private void setShotTimeElapsed(double shotTimeElapsed)
        {
            mdShotTimeElapsed = shotTimeElapsed;
            CameraShot shot = mShotManager.GetShotAtIndex(miCurrentShotIndex);
            
            // Global time is rebuilt as shot start plus shot time minus transitionInTimeStart,
            // which removes the offset that CurrentShotTimeAtTimeElapsed added.
            mdTimeElapsed = mShotManager.GlobalTimeOfShot(miCurrentShotIndex);
            mdTimeElapsed += mdShotTimeElapsed;
            mdTimeElapsed -= shot.transitionInTimeStart;
        }
        
        
        public void UpdateState(double advanceTime)
        {
  
            mbIsFinished = false;
            mbShotChangedThisFrame = false;
            
            if( !mbFirstUpdate )
            {
                // mfSpeed scales the step, and a negative step can rewind, but global time never
                // goes below zero.
                mdTimeElapsed += advanceTime * mfSpeed;
                mdShotTimeElapsed += advanceTime * mfSpeed;
                
                if(mdTimeElapsed < 0.0)
                    mdTimeElapsed = 0.0;    
            }
            mbFirstUpdate = false;
            
            updateShot();
            // World time is derived here, from the shot time that updateShot has just set.
            mdWorldTime = mDateTimeManager.Update(mdShotTimeElapsed);   
            mTransitionInfo = mTransitionManager.Update(mdTimeElapsed, mbShotChangedThisFrame);   
        }
        
        public void UpdateValues()
        {          
            // The scaled position is what position returns and what the look-at and field-of-view
            // managers receive.
            mvPosition = mPositionManager.Update( mdShotTimeElapsed ) / 5000.0;  
            mvLookAtAngle = mLookAtManager.Update( mdShotTimeElapsed, mvPosition );
            mfFOV = mFOVManager.Update( mdShotTimeElapsed, mvPosition );
            miPreferences = mPreferencesManager.Update(mdShotTimeElapsed);
            
            // A finish raised by a failed loadShot is reported here and cleared at the start of
            // the next UpdateState, so isFinished is true between those two calls.
            if(mbAboutToFinish)
            {
                mbAboutToFinish = false;
                mbIsFinished = true;
            }
            
        }

        
        /// <summary>
        /// Manual setup runs in this order: PrepareForManualSetup, then AddKeyFrame for each
        /// keyframe, then FinaliseManualSetup to load shot 0.
        /// </summary>
        public void PrepareForManualSetup()
        {
            clearPath();
        }

        public void FinaliseManualSetup()
        {            
            loadShot(0);
        }
        
        public void AddKeyFrame( KeyFrame keyFrame )
        {
            mShotManager.AddKeyFrame( keyFrame );
        }
        
        /// <summary>
        /// When no shot is built from the data, there is no shot 0, so the load only raises the
        /// finish flag.
        /// </summary>
        public void LoadData(string[] dataLines)
        {
            clearPath();

            mShotManager.LoadSequenceFromData( dataLines );
            
            loadShot(0);
        }
        
        public string GetDataAsString()
        {
            return mShotManager.GetDataAsString();
        }

        public int currentShotIndex
        {
            get { return miCurrentShotIndex; }
        }

        public int shotTotal
        {
            get { return mShotManager.shotCount; }
        }

    }


}
