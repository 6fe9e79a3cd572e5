using System;
using SCKeyFrameSystem;

namespace SCKeyFrameSystem
{
	/// <summary>
	/// KFPreferences holds the user preferences or display settings keyframe. 
	/// This is useful for hiding or showing certain display elements during a cutscene.
	/// </summary>
	public class KFPreferences : KeyFrame  
	{
		public enum PreferenceType
		{
			/// <summary>
			/// The values are single bits, so any set of preferences can be ORed into one int. The
			/// next free flag is 32768.
			/// </summary>
			EqGrid = 1,
			Atmosphere = 2,
			OrbitLines = 4,
			Ecliptic = 8,
			Constellations_Lines = 16,
			Constellations_Images = 32,
			Constellations_Latin = 64,
			Labels_Stars = 128,
			Labels_Planets = 256,
			Labels_Constellations = 512,
			Labels_Messiers = 1024,
			Labels_Satellites = 2048,
			Lens_Effects = 4096,
			Labels_Comets = 8192,
			Labels_MeteorShowers = 16384,
		}
		
		/// <summary>
		/// This is a bitmask of PreferenceType flags. It is stored and saved as a plain int, with
		/// no check against the enum.
		/// </summary>
		private int miPreferences;

		/// <summary>
		/// Constructor for a Preferences Keyframe. This allows a user to set preferences.
		/// </summary>
		public KFPreferences(InterpolationStyle interpolation,
		                     PointType pointType,
		                     double time,
		                     int preferences)
			: base(Type.Settings, interpolation, pointType, time)
		{
			miPreferences = preferences;
		}

		/// <summary>
		/// Loads a new KeyFrame from the string of data.
		/// </summary>
		public KFPreferences(DataString data) : base(data)
		{
			// Read after the base fields, matching the order in GetDataAsString.
			miPreferences = data.GetInt();
		}

		/// <summary>
		/// Gets the preferences.
		/// </summary>
		public int preferences 
		{ get { return miPreferences; }}

		/// <summary>
		/// Turns this keyframe into a string of data.
		/// </summary>
		public override string GetDataAsString()
		{
			return string.Format("{0},{1}", base.GetDataAsString(), miPreferences);
		}
	}
}
