using UnityEngine;

namespace SCKeyFrameSystem 
{
	/// <summary>
	/// Preferences manager. Manages all of the keyframes related to user preferences, 
	/// such as display settings, and camera settings.
	/// </summary>
	public class PreferencesManager : KeyFrameManager 
	{
		private int miPreferences;

		/// <summary>
		/// Constructor.
		/// </summary>
		public PreferencesManager()
		{
			miPreferences = 0;
		}

		/// <summary>
		/// Gets preferences.
		/// </summary>
		public int preferences{get{return miPreferences;}}

		/// <summary>
		/// Update the preferences based on the time elapsed and appropriate keyframes. 
		/// Returns the current preferences.
		/// </summary>
		public int Update(double timeElapsed)
		{
			//No preference keyframes to operate on, exit.
			if(maKeyFrameList.Count == 0)
				return miPreferences;
			
			//Just use latest keyframe if only one is given..
			KeyFrame keyFrame;
			if(maKeyFrameList.Count > 1)
			{
				KeyFrame keyFrame1;
				// Only the earlier keyframe is used, so preferences switch at keyframe times and
				// are never blended.
				GetKeyframesAtTimeElapsed(timeElapsed, out keyFrame, out keyFrame1);
			}
			else
			{
				keyFrame = maKeyFrameList[0];
			}

			//Grab preferences directly, no interpolation.
			KFPreferences keyFramePref0 = (KFPreferences)keyFrame;

			//Set preferences to mirror keyframe and return.
			miPreferences = keyFramePref0.preferences;

			return miPreferences;
		}

		/// <summary>
		/// Restores defaults. 
		/// The default value here is a combination 
		/// of PreferenceType OrbitLines (4), Constellations_Lines (16),
		/// Constellations_Images (32) and Labels_Planets (256).
		/// </summary>
		public void RestoreDefaults()
		{
			// 4 + 16 + 32 + 256 = 308.
			miPreferences = 308;
		}
	}
}
