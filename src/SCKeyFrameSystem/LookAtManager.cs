using UnityEngine;
using Planets;

namespace SCKeyFrameSystem 
{
	/// <summary>
	/// Look at manager contains all of the keyframes for calculating the rotation of the Keyframe object.
	/// </summary>
	public class LookAtManager : KeyFrameManager 
	{
		private PositionManager mPositionManager;
		private Quaternion mvRotation;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public LookAtManager(PositionManager positionManager)
		{
			mPositionManager = positionManager;
			mvRotation = Quaternion.identity;
		}
		
		/// <summary>
		/// Gets the rotation.
		/// </summary>
		/// <value>The rotation.</value>
		public Quaternion rotation{ get { return mvRotation;}}

		/// <summary>
		/// Update the rotation for the given timeElapsed and position in space.
		/// </summary>
		public Quaternion Update(double timeElapsed, Vector3Double position)
		{
			//No LookAt keyframes to operate on, exit.
			if(maKeyFrameList.Count == 0)
				return mvRotation;
			
			//Only one keyframe, just display the first one.
			if(maKeyFrameList.Count == 1)
			{
				KFLookAt keyFrame0 = (KFLookAt)maKeyFrameList[0];
				
				//If LookAtType is Ahead, calculate angle using Position Manager.
				if(keyFrame0.lookAtType == KFLookAt.LookAtType.Ahead)
					mvRotation = calculateAngleAtLookAheadKeyFrame(keyFrame0, timeElapsed);
				else
					mvRotation = calculateAngleBetweenPositionAndKeyFrame(keyFrame0, position);
				
				// Roll is applied in local space after the look direction, by multiplying on the
				// right.
				mvRotation *= Quaternion.Euler(0.0f, 0.0f, keyFrame0.rollOffset);

				//Return result.
				return mvRotation;
			}
			
			//Calculate interpolation between LookAt Keyframes.
			KeyFrame kF0, kF1;
			GetKeyframesAtTimeElapsed(timeElapsed, out kF0, out kF1);
			// These casts assume that every keyframe in this manager is a KFLookAt.
			KFLookAt keyFrameLookAt0 = (KFLookAt)kF0;
			KFLookAt keyFrameLookAt1 = (KFLookAt)kF1;
			
			float mu = (float)GetMu(timeElapsed, keyFrameLookAt0, keyFrameLookAt1);			//Determine linear progress between both keyframes. 0-1.
			KeyFrame.InterpolationStyle interpolationStyle = keyFrameLookAt0.interpolationStyle;
			
			//If keyframes are the same, type, set to Step.
			if(keyFrameLookAt0 == keyFrameLookAt1)
				interpolationStyle = KeyFrame.InterpolationStyle.Step;
			
			//Calculate angle at Keyframe 0.
			Quaternion rotation0;
			if(keyFrameLookAt0.lookAtType == KFLookAt.LookAtType.Ahead)
				rotation0 = calculateAngleAtLookAheadKeyFrame(keyFrameLookAt0, timeElapsed);
			else
				rotation0 = calculateAngleBetweenPositionAndKeyFrame(keyFrameLookAt0, position);
			
			//Factor in local roll offset..
			rotation0 = rotation0 * Quaternion.Euler(0.0f, 0.0f, keyFrameLookAt0.rollOffset);
			
			//Calculate angle at Keyframe 1.
			Quaternion rotation1;
			if(keyFrameLookAt1.lookAtType == KFLookAt.LookAtType.Ahead)
				rotation1 = calculateAngleAtLookAheadKeyFrame(keyFrameLookAt1, timeElapsed);
			else
				rotation1 = calculateAngleBetweenPositionAndKeyFrame(keyFrameLookAt1, position);
			
			//Factor in local offset of roll..
			rotation1 = rotation1 * Quaternion.Euler(0.0f, 0.0f, keyFrameLookAt1.rollOffset);
			
			//Do rotation interpolation on keyframes and return.
			switch(interpolationStyle)
			{
			case KeyFrame.InterpolationStyle.Ease:
				// Smoothstep: mu = 0.5 stays 0.5, while mu = 0.25 becomes 0.15625.
				mu = mu*mu*(3-2*mu);                 // Smooth step curve.,
				goto case KeyFrame.InterpolationStyle.Linear;
			case KeyFrame.InterpolationStyle.Linear:
				mvRotation = Quaternion.Lerp(rotation0, rotation1, mu);			//Apply linear interpolation.
				break;
			case KeyFrame.InterpolationStyle.Slease:
				mu = mu*mu*(3-2*mu);                 // Smooth step curve.,
				goto case KeyFrame.InterpolationStyle.Slerp;
			case KeyFrame.InterpolationStyle.Slerp:
				mvRotation = Quaternion.Slerp(rotation0, rotation1, mu);			//Apply linear interpolation.
				Debug.Log ("KeyFrame.InterpolationStyle.Slerp. mvRotation = " + mvRotation);
				break;
			// Catmull leaves mvRotation unchanged from the previous call.
			case KeyFrame.InterpolationStyle.Catmull:
				Debug.Log ("KeyFrame.InterpolationStyle.Catmull. NOT ALLOWED!");
				break;
			case KeyFrame.InterpolationStyle.Step: 
			default:
				mvRotation = mu >= 1.0f ? rotation1 : rotation0;
				break;
			}
			
			return mvRotation;
		}
		
		/// <summary>
		/// Restores defaults. 
		/// Essentially simply points the camera forward.
		/// </summary>
		public void RestoreDefaults()
		{
			mvRotation = Quaternion.identity;
		}

		/// <summary>
		/// This function is to calculate the angle of the lookAtAhead keyFrame type.
		/// </summary>
		private Quaternion calculateAngleAtLookAheadKeyFrame(KFLookAt keyFrame)
		{
			return calculateAngleAtLookAheadKeyFrame(keyFrame, keyFrame.time);
		}

		/// <summary>
		/// This function is to calculate the angle of the lookAtAhead keyFrame type.
		/// </summary>
		private Quaternion calculateAngleAtLookAheadKeyFrame(KFLookAt keyFrame, double timeElapsed)
		{
			//First grab current position in space.
			float muDummy = 0.0f;
			Vector3Double currentPosition = mPositionManager.GetPositionAtTimeElapsed(timeElapsed, ref muDummy);
			
			//Now grab look ahead position, using conversion factor from milliseconds to time gadget.
			timeElapsed += 0.001f * keyFrame.timeAheadToLookAt;
			Vector3Double lookAheadPosition = mPositionManager.GetPositionAtTimeElapsed(timeElapsed, ref muDummy);
			
			//Calculate angle between positions and return.
			return calculateAngleFromPosition(currentPosition, lookAheadPosition);
		}

		/// <summary>
		/// Calculates the angle between position and keyframe. Returns a Quaternion rotation.
		/// </summary>
		private Quaternion calculateAngleBetweenPositionAndKeyFrame(KFLookAt keyFrame, Vector3Double position)
		{
			switch(keyFrame.lookAtType)
			{
			case KFLookAt.LookAtType.Planet:
			case KFLookAt.LookAtType.Point:
				return calculateAngleFromPosition(position, keyFrame.point);
			case KFLookAt.LookAtType.Angle:
				return keyFrame.angle;
			case KFLookAt.LookAtType.Ahead:
				return calculateAngleAtLookAheadKeyFrame(keyFrame);
			}
			
			return Quaternion.identity;
		}
		
		/// <summary>
		/// Calculates the angle from a given position to another.
		/// </summary>
		private Quaternion calculateAngleFromPosition(Vector3Double position, Vector3Double lookAtPoint)
		{
			//Get direction position is to look at.
			Vector3Double dNorm = (lookAtPoint - position).normalized;
			
			//Create look rotation quaternion and return it.
			return Quaternion.LookRotation((Vector3)dNorm);
		}
	}
}
