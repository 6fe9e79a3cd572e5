using UnityEngine;
using System;
using System.Globalization;
using SCKeyFrameSystem;

namespace SCKeyFrameSystem
{
	/// <summary>
	/// KFVelocity holds data for a velocity keyframe.
	/// </summary>
	public class KFVelocity : KeyFrame 
	{
		private float mfPositionIndex;
		private Vector3 mvVelocityParameters;

		/// <summary>
		/// Create a new velocity keyframe, requires interpolation, point type, time and position index.
		/// </summary>
		public KFVelocity(InterpolationStyle interpolation, 
		                  PointType pointType, 
		                  double time,
		                  float positionIndex)
			: base(Type.Velocity, interpolation, pointType, time)
		{
			mfPositionIndex = positionIndex;
			// The default velocity parameters. Only the X component has its own setter; Y and Z
			// change only through the full vector.
			mvVelocityParameters = new Vector3(45.0f, 0.4f, 0.4f);
		}

		/// <summary>
		/// Create a new velocity keyframe from a data string.
		/// </summary>
		public KFVelocity(DataString data) : base(data)
		{
			// The order must match GetDataAsString: position index, then the three velocity
			// parameter components.
			mfPositionIndex = data.GetFloat();
			mvVelocityParameters = data.GetVector3();
		}

		/// <summary>
		/// Gets or sets the position index.
		/// </summary>
		public float positionIndex
		{
			get { return mfPositionIndex; }
			set { mfPositionIndex = value; }
		}

		/// <summary>
		/// Gets or sets the velocity parameters.
		/// </summary>
		public Vector3 velocityParameters
		{
			get{return mvVelocityParameters;}
			set{mvVelocityParameters = value;}
		}

		/// <summary>
		/// Sets the velocity parameters X parameter only.
		/// </summary>
		public float velocityParametersX
		{
			set{ mvVelocityParameters.x = value;}
		}

		/// <summary>
		/// Debugging.
		/// </summary>
		public override string ToString()
		{
			return string.Format ("<KFVelocity> Shot {0}, positionIndex = {1:F3} velocity = {2} Time/Index = {3:F3}", 
			                      miShotIndex, 
			                      positionIndex,
			                      velocityParameters,
			                      mdTime);
		}

		/// <summary>
		/// Turn this KeyFrame into a string of data.
		/// </summary>
		public override string GetDataAsString()
		{
			// The floats use the default format in the invariant culture, so a locale with decimal
			// commas adds no extra separators to the record.
			return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4}", base.GetDataAsString (), mfPositionIndex, mvVelocityParameters.x, mvVelocityParameters.y, mvVelocityParameters.z);
		}
	}
}
