using UnityEngine;

namespace SCKeyFrameSystem
{
	/// <summary>
	/// Works out the cut or fade state and the mix value for the current point in the shot
	/// timeline.
	/// </summary>
	public class TransitionManager
	{
		private CameraShotManager mShotManager;
		
		public TransitionManager(CameraShotManager shotManager)
		{
			mShotManager = shotManager;
		}
		
		public TransitionInfo Update(double timeElapsed, bool shotChangedThisFrame)
		{
			TransitionInfo ti;
			ti.transitionType = CameraShot.TransitionType.Cut;
			ti.mix = 0.0d;
			ti.shotChangedThisFrame = shotChangedThisFrame;
			
			//Get shot index at current time.
			int shotIndex = mShotManager.GetShotIndexAtTimeElapsed(timeElapsed);
			
			//Grab shot at index.
			CameraShot ms0 = mShotManager.GetShotAtIndex(shotIndex);
			
			//Grab current shot time;
			double currentTime = mShotManager.CurrentShotTimeAtTimeElapsed(shotIndex, timeElapsed);
			
			//Get shot duration.
			double totalShotTime = ms0.shotDuration;
			bool xFadeDone = false;
			
			//If current time is in the first 500ms, check if there was a previous transition X-Fade.
			if(currentTime - ms0.transitionInTimeStart < (500.0d/1000.0d))
			{
				// For the first shot this asks for index -1, and the null check relies on
				// GetShotAtIndex returning null in that case.
				CameraShot ms1 =  mShotManager.GetShotAtIndex(shotIndex-1);
				// && binds more tightly than ||, so this reads as (previous shot fades out) OR
				// (this shot fades in).
				if(ms1 != null && ms1.transitionOutType == CameraShot.TransitionType.XFade ||
				   ms0.transitionInType == CameraShot.TransitionType.XFade)
				{
					ti.transitionType = CameraShot.TransitionType.XFade;
					ti.mix = (currentTime - ms0.transitionInTimeStart)/(500.0d/1000.0d);
					
					//Reverse mix, for previous frame.
					ti.mix = 1.0d - ti.mix;
					xFadeDone = true;
					
				}
			}
			
			
			if(!xFadeDone)
			{
				if(currentTime < (ms0.transitionInTimeStart+ms0.transitionInTime))
				{
					//Transition In, get mix.
					CameraShot.TransitionType tt = ms0.transitionInType;
					if(tt != CameraShot.TransitionType.XFade)
					{
						ti.transitionType = tt;
						// A transitionInTime of zero makes this branch unreachable, because
						// currentTime would have to be below the start time.
						ti.mix = (currentTime - ms0.transitionInTimeStart)/(ms0.transitionInTime);
						
						//Reverse mix, for previous frame..
						ti.mix = 1.0d - ti.mix;
					}
				}
				else if(currentTime > (ms0.transitionInTimeStart+totalShotTime-ms0.transitionOutTime))
				{
					//Transition Out, get mix.
					CameraShot.TransitionType tt = ms0.transitionOutType;
					
					if(tt != CameraShot.TransitionType.XFade)
					{
						ti.transitionType = tt;
						// The outgoing mix rises from 0 to 1 over the last transitionOutTime
						// seconds of the shot.
						ti.mix = (currentTime-(ms0.transitionInTimeStart+totalShotTime-ms0.transitionOutTime))/(ms0.transitionOutTime);
					}
				}
			}
			
			return ti;
		}
		
		public struct TransitionInfo
		{
			public CameraShot.TransitionType transitionType;
			public double mix;
			public bool shotChangedThisFrame;
		}
	}
}
