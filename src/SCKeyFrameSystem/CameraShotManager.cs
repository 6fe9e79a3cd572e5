/*
 * Groups keyframes into an ordered list of camera shots indexed from zero, and maps a global
 * playback time onto a shot and a time inside that shot. Loading parses each text line into a
 * typed keyframe and routes it by its shot index to a shot that is created on demand. Metadata
 * lines then adjust a shot that already exists and refresh its duration. Timing queries treat the
 * shots as back to back, so each shot starts where the durations of all earlier shots add up to.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SCKeyFrameSystem
{
    public class CameraShotManager
    {
        List<CameraShot> maShotList;

        public CameraShotManager ()
        {
            maShotList = new List<CameraShot>();
        }

        public int shotCount {
            get { return maShotList.Count; }
        }

        /// <summary>
        /// A null array leaves the current shots untouched; otherwise all shots are dropped first.
        /// Invalid lines are skipped, field 0 is the type code, and codes without a case are
        /// ignored. A metadata line only takes effect when its shot already exists, so it has to
        /// come after at least one keyframe of that shot.
        /// </summary>
        public void LoadSequenceFromData (string[] dataLines)
        {
            if(dataLines == null)
                return;

            DeleteAll();

            foreach (DataString line in dataLines)
            {
                if(line.IsValid)
                {
                    KeyFrame.Type type = (KeyFrame.Type)int.Parse( line[0] );
                 
                    switch (type)
                    {
                        case KeyFrame.Type.Position :
                            AddKeyFrame( new KFPosition(line) ); break;
                        case KeyFrame.Type.Velocity :
                            AddKeyFrame( new KFVelocity(line) ); break;
                        case KeyFrame.Type.LookAt :
                            AddKeyFrame( new KFLookAt(line) ); break;
                        case KeyFrame.Type.FOV :
                            AddKeyFrame( new KFFov(line) ); break;
                        case KeyFrame.Type.DateTime :
                            AddKeyFrame( new KFDateTime(line) ); break;
                        case KeyFrame.Type.Settings :
                            AddKeyFrame( new KFPreferences(line) ); break;
                        case KeyFrame.Type.ShotMetaData :
                            SetShotMetaData(line) ; break;
                    }
                }
            }
        }

        public void SetShotMetaData(DataString dataString)
        {
            int shotIndex = int.Parse(dataString[1]);
            CameraShot shot = GetShotAtIndex(shotIndex);
            if(shot != null)
            {
                shot.SetMetaData(dataString);
                shot.RefreshShotDuration();
            }
        }

        public void AddKeyFrame(KeyFrame keyFrame)
        {
            int shotIndex = keyFrame.shotIndex;
            // Creates one empty shot for each index from the current count up to the keyframe's
            // shot index, so that the index below is in range. For example, a keyframe for shot 3
            // on an empty list makes shots 0 to 3.
            for (int i = shotCount; i <= shotIndex; i++)
            {
                CameraShot newShot = new CameraShot(i);
                maShotList.Insert(newShot); 
            }
                       
            CameraShot shot = maShotList[shotIndex];
            shot.AddKeyFrame(keyFrame);
        }

        public void DeleteAll()
        {
            maShotList.Clear();
        }

        public CameraShot GetShotAtIndex(int index)
        {
            CameraShot shot = null;
            if(index < shotCount && index >= 0)
                shot = maShotList[index];
            return shot;
        }

        public int GetShotIndexAtTimeElapsed(double timeElapsed)
        {
            double shotsTimeSum = 0.0;
            int shotIndex = -1;

            // The running sum is tested before the next shot is added, so the loop stops after the
            // first shot whose end passes the time. With durations 5 and 3, time 6 gives index 1.
            // Time 5 also gives 1, because a boundary belongs to the next shot. Time 10 leaves the
            // sum at 8 and yields -1, and an empty list yields -1.
            for (int i = 0; i < shotCount; i++)
            {
                if(shotsTimeSum > timeElapsed)
                    break;

                CameraShot shot = GetShotAtIndex(i);
                shotsTimeSum += shot.shotDuration;
                shotIndex ++;
            }
            if(shotsTimeSum < timeElapsed)
                shotIndex = -1;

            return shotIndex;
        }

        public double CurrentShotTimeAtTimeElapsed(int index, double timeElapsed)
        {
            if(index >= shotCount)
                return 0.0;

            double shotGlobalStart = GlobalTimeOfShot(index);

            CameraShot currentShot = GetShotAtIndex(index);
            double shotDuration = currentShot.shotDuration; 


            // The offset into the shot is clamped to the shot's duration and then shifted by
            // transitionInTimeStart. With shots of 5 and 3, index 1 and time 9 give 3 plus that
            // start.
            return MathHelper.Clamp( timeElapsed - shotGlobalStart, 0.0, shotDuration) + currentShot.transitionInTimeStart;
        }

        public double GlobalTimeOfShot (int shotIndex)
        {
            if(shotIndex >= shotCount)
                return 0.0;

            double shotGlobalStart = 0.0;
            for(int i = 0; i < shotIndex; i++)
            {
                CameraShot priorShot = GetShotAtIndex(i);
                shotGlobalStart += priorShot.shotDuration;
            }
            return shotGlobalStart;

        }


        public string GetDataAsString()
        {
            StringBuilder stringBuilder = new StringBuilder(65536);

            // Each shot is written after a newline, so the result begins with a newline and has
            // one block per shot.
            foreach (CameraShot shot in maShotList)
            {
                stringBuilder.AppendFormat("\n{0}", shot.GetDataAsString());
            }
            return stringBuilder.ToString();
        }
    }
}
