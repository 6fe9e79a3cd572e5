using UnityEngine;
using System;


namespace SCKeyFrameSystem
{
	/// <summary>
	/// Position manager. Contains all keyframes regarding position in space.
	/// </summary>
	public class PositionManager : KeyFrameManager 
	{
		public const bool USE_IMPROVED_ALGORITHM = false; //For running an experimental spline sampling method.
		
		//Interpolated values.
		private Vector3Double mvPosition;				//Current position interpolated.
		/// <summary>
		/// This field is never assigned here. Position sampling uses mVelocityManager, which is set
		/// through the velocityManager property.
		/// </summary>
		private VelocityManager mpVelocityManager;
		
		//Static to save memory.
		private static Vector3Double[] saPointArrayBufferForHermiteSpline = new Vector3Double[4];
		
		//Distance Table vars.
		private VelocityManager mVelocityManager;		//Velocity manager object.
		private double mdSplineLength;					//Total length in Units for current spline.
		private double[] maPositionDistances;			//Distance from each KFPosition to the next.
		
		//Splineprogress
		private float  mfSplineProgress;                //Total spline progress 0 to 1;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SCKeyFrameSystem.PositionManager"/> class.
		/// </summary>
		public PositionManager()
		{
			mvPosition = Vector3Double.zero;
		}
		
		/// <summary>
		/// Gets the position.
		/// </summary>
		public Vector3Double position{get{return mvPosition;}}
		
		/// <summary>
		/// Sets the velocity manager.
		/// </summary>
		public VelocityManager velocityManager
		{set{mVelocityManager = value;}}

		/// <summary>
		/// Gets the spline progress with length of (N-1), not N, keyframes.  This disregards segment progress
		/// </summary>
		public float splineProgress
		{
			get{return mfSplineProgress;}
		}

		/// <summary>
		/// Update the position for the given timeElapsed.
		/// </summary>
		public Vector3Double Update(double timeElapsed)
		{
			//No position keyframes to operate on, exit.
			if(maKeyFrameList.Count == 0)
				return position;
			
			//If only one keyframe, set position to first keyframe.
			if(maKeyFrameList.Count == 1)
			{
				KFPosition keyFrame0 = (KFPosition)GetKeyFrameAtIndex(0);
				mvPosition = keyFrame0.position;
				return position;
			}
			
			//Interpolate between the two
			float returnIndex = 0;
			mvPosition = GetPositionAtTimeElapsed(timeElapsed, ref returnIndex);
			// Progress over N-1 segments. With 5 keyframes and a returned index of 2, the progress
			// is 0.5.
			mfSplineProgress = returnIndex / (maKeyFrameList.Count - 1);
			return position;
		}

		/// <summary>
		/// Returns the bounds encapsulating all the points in the spline.
		/// </summary>
		public Bounds GetSplineBounds()
		{
			if(maKeyFrameList.Count < 1)
				return new Bounds();
			
			KFPosition keyFramePosition;
			keyFramePosition = (KFPosition)maKeyFrameList[0];
			Bounds splineBounds = new Bounds((Vector3)(keyFramePosition.position/KFPosition.POSITION_SCALE), UnityEngine.Vector3.zero);
			
			if(maKeyFrameList.Count < 2)
				return splineBounds;
			
			for(int i = 1; i <  maKeyFrameList.Count; i++)
			{
				keyFramePosition = (KFPosition)maKeyFrameList[i];
				splineBounds.Encapsulate((Vector3)(keyFramePosition.position/KFPosition.POSITION_SCALE));
			}
			
			return splineBounds;
			
		}
		
		/// <summary>
		/// Gets the position at time elapsed.
		/// </summary>
		public Vector3Double GetPositionAtTimeElapsed(double timeElapsed, ref float returnIndex)
		{
			//No position keyframes to operate on, exit.
			if(maKeyFrameList.Count == 0)
				return position;
			
			//If only one keyframe, set position to first keyframe.
			if(maKeyFrameList.Count == 1)
			{
				KFPosition keyFrame0 = (KFPosition)GetKeyFrameAtIndex(0);
				return keyFrame0.position;
			}

			// This requires velocityManager to have been set whenever there are two or more
			// keyframes; otherwise it throws NullReferenceException.
			return mVelocityManager.Update(timeElapsed, ref returnIndex);

		}
		
		/// <summary>
		/// Pre-calculates the distances between all position keyframes.
		/// </summary>
		public void CalculateDistancesBetweenPositions()
		{
			mdSplineLength = 0;
			KFPosition keyFrameCurrent = null;
			KFPosition keyFrameNext = null;
			
			// The array has one entry per segment. Each entry is indexed by the segment's starting
			// keyframe.
			maPositionDistances = new double[maKeyFrameList.Count-1];
			for(int i = 0; i < maKeyFrameList.Count-1; i++)
			{
				keyFrameCurrent = (KFPosition)maKeyFrameList[i];
				
				switch(keyFrameCurrent.interpolationStyle)
				{
				case KeyFrame.InterpolationStyle.Linear:
					keyFrameNext = (KFPosition)maKeyFrameList[i+1];
					maPositionDistances[i] = ((keyFrameNext.position-keyFrameCurrent.position).magnitude);
					break;
				case KeyFrame.InterpolationStyle.Bezier:
				case KeyFrame.InterpolationStyle.Catmull:
				default:
					// Every style other than Linear, including Step, is measured by 100-sample arc
					// length.
					maPositionDistances[i] = CalculateArcLengthFromIndex(i, i+1, 100);
					break;
				}

				mdSplineLength += maPositionDistances[i];
			}
		}
		
		/// <summary>
		/// Gets the position at a given distance from index0.
		/// </summary>
		public Vector3Double GetPositionAtDistance(double distance, float index0, float index1, int arcResolution, ref float retIndex)
		{
			Vector3Double retPos = Vector3Double.zero;
			
			//No position keyframes to operate on, exit.
			if(maKeyFrameList.Count == 0)
				return retPos;
			
			//Solve for mu at distance.
			double mu = GetMuAtDistance(distance, index0, index1, arcResolution);
			retIndex = (float)mu;
			retPos = GetPositionAtIndexF(mu);
			return retPos;
		}
		
		/// <summary>
		/// Gets the mu at distance between index0 and index1 for a given distance.
		/// ArcResolution is the resolution to solve for.
		/// We solve this with a recursive solution method. 
		/// </summary>
		public double GetMuAtDistance(double distance, float index0, float index1, int arcResolution)
		{
			// No position keyframes to operate on, exit.
			if (maKeyFrameList.Count == 0)
				return 0.0d;
			
			// Clamp index to valid range.
			index0 = Mathf.Clamp (index0, 0.0f, maKeyFrameList.Count - 1);
			index1 = Mathf.Clamp (index1, 0.0f, maKeyFrameList.Count - 1);
			
			//Reverse order if needed.
			if (index0 > index1) {
				float tempIndex = index0;
				index0 = index1;
				index1 = tempIndex;
				// When the indexes are swapped, the distance is measured back from the end of the
				// segment starting at the new index0, assuming the range is exactly one segment.
				double tempDistance = maPositionDistances [(int)index0];
				distance = tempDistance  - distance;
			}
			
			//Solve for distance difference.
			double currentDistance = 0.0d;
			float dIndex = (index1 - index0) / arcResolution;
			float retIndex = index1;
			bool found = false;
			
			for (int i = 0; i < arcResolution && !found; i++) {
				float currentIndex = index0 + i * dIndex;
				double iDistance = CalculateArcLengthFromIndex (currentIndex, currentIndex + dIndex, 1);
				
				//Did we find our distance?
				if (currentDistance + iDistance > distance) {
					// Interpolates linearly inside the sub-step where the running distance crosses
					// the target.
					double muDiff = (distance - currentDistance) / iDistance * dIndex;
					retIndex = currentIndex + (float)muDiff;
					found = true;
				}
				
				//Nope, update distance.
				if (!found) {
					currentDistance += iDistance;
				}
			}

			// If the distance is never reached, index1 is returned.
			return retIndex;
		}

		/// <summary>
		/// Calculates the arc length from index0 to index1 using arcResolution to sample position. Returns length between indexes.
		/// </summary>
		public double CalculateArcLengthFromIndex(float index0, float index1, int arcResolution)
		{
			double retDistance = 0.0d;
			
			//No position keyframes to operate on, exit.
			if (maKeyFrameList.Count == 0 || index0 == index1)
				return retDistance;
			// Clamp index to valid range.
			index0 = Mathf.Clamp (index0, 0.0f, maKeyFrameList.Count - 1);
			index1 = Mathf.Clamp (index1, 0.0f, maKeyFrameList.Count - 1);
			
			
			//Reverse order if needed.
			if (index0 > index1) {
				float tempIndex = index0;
				index0 = index1;
				index1 = tempIndex;
			}
			
			//Solve for distance.
			float dIndex = (index1 - index0) / arcResolution;
			Vector3Double posLast = Vector3Double.zero;
			
			for (int i = 0; i <= arcResolution; i++) {
				float currentIndex = index0 + dIndex * i;
				Vector3Double posCurrent = GetPositionAtIndexF (currentIndex);
				
				
				if (i != 0) {
					Vector3Double dPos = posCurrent - posLast;
					if (dPos != Vector3Double.zero) {
						// This adds the length of each step between consecutive samples.
						// GetMuAtDistance and the segment distances all rely on this same measure.
						retDistance += dPos.magnitude;
					}
				}
				posLast = posCurrent;
			}
			
			//Convert from total distance to hyperbole travel distance.
			return retDistance;
		}
		
		/// <summary>
		/// Gets the position at index.
		/// Index is a float from 0 to N-1, where N = total keyframes.
		/// For instance, Index = 1.5, is midway between keyframe 1 and 2.
		/// </summary>
		public Vector3Double GetPositionAtIndexF(double index)
		{
			Vector3Double retPos;
			
			//Get Local KeyFrame and Mu between KeyFrames.
			int 			index0 	= (int)Math.Floor(index);
			
			//Clamp out of range numbers to range.
			index0 = Mathf.Clamp (index0, 0, maKeyFrameList.Count - 1);
			
			KFPosition 	keyFrame0 	= (KFPosition)GetKeyFrameAtIndex(index0);
			double	     mu			= index - index0;
			
			//Get current interpolation type.
			switch(keyFrame0.interpolationStyle)
			{
			case KeyFrame.InterpolationStyle.Bezier:
			case KeyFrame.InterpolationStyle.Catmull:
				if(keyFrame0.pointType != KeyFrame.PointType.End)
				{
					// Bezier and Catmull both use the Hermite spline. An End point has no forward
					// tangent, so it falls back to Linear.
					retPos = CalculateHermitePosition(keyFrame0, mu);
					break;
				}
				goto case KeyFrame.InterpolationStyle.Linear;
			case KeyFrame.InterpolationStyle.Linear:
				if(index0 < maKeyFrameList.Count-1)
				{
					KFPosition keyFrame1 = (KFPosition)GetKeyFrameAtIndex(index0+1);
					retPos = Vector3Double.Lerp(keyFrame0.position, keyFrame1.position, mu);
					break;
				}
				goto default;
			case KeyFrame.InterpolationStyle.Step:
			default:
				if(mu >= 1.0f && index0 < maKeyFrameList.Count-1)
				{
					KFPosition keyFrame1 = (KFPosition)GetKeyFrameAtIndex(index0+1);
					retPos = keyFrame1.position;
					break;
				}
				retPos = keyFrame0.position;
				break;
			}
			
			return retPos;
		}
		
		/// <summary>
		/// Calculates the hermite position between keyframe and the next.
		/// </summary>
		private Vector3Double CalculateHermitePosition(KFPosition keyFrame, double mu)
		{
			int index = GetIndexOfKeyFrame(keyFrame);
			
			KFPosition p0kF = keyFrame;
			KFPosition p1kF = keyFrame;
			KFPosition p2kF = keyFrame;
			
			int count = maKeyFrameList.Count;
			
			
			if(keyFrame.pointType == KeyFrame.PointType.End)
			{
				if(index < count-1)
				{
					p1kF = (KFPosition)GetKeyFrameAtIndex(index+1);
					return Vector3Double.Lerp(keyFrame.position, p1kF.position, mu);
				}
				return keyFrame.position;
			}
			
			
			// Slots 0 to 3 are: previous point, this point, next point, the point after next. At
			// the ends, the spline terminator or a repeated point fills in.
			saPointArrayBufferForHermiteSpline[1] = keyFrame.position;
			
			if(keyFrame.pointType == KeyFrame.PointType.Start)
			{
				saPointArrayBufferForHermiteSpline[0] = keyFrame.splineTerminator;
			}
			else
			{
				
				if(index == 0)
					saPointArrayBufferForHermiteSpline[0] = keyFrame.position;
				else
				{
					p0kF = (KFPosition)GetKeyFrameAtIndex(index-1);
					saPointArrayBufferForHermiteSpline[0] = p0kF.position; 
				}
			}
			
			if(index >= count-1)
			{
				saPointArrayBufferForHermiteSpline[2] = saPointArrayBufferForHermiteSpline[1];
				saPointArrayBufferForHermiteSpline[3] = saPointArrayBufferForHermiteSpline[1]; 
			}
			else
			{
				p1kF = (KFPosition)GetKeyFrameAtIndex(index+1);
				saPointArrayBufferForHermiteSpline[2] = p1kF.position;  
				
				if(p1kF.pointType == KeyFrame.PointType.End)
				{
					saPointArrayBufferForHermiteSpline[3] = p1kF.splineTerminator;
				}
				else
				{
					if(index >= count-2)
						saPointArrayBufferForHermiteSpline[3] = saPointArrayBufferForHermiteSpline[2]; 
					else
					{
						p2kF = (KFPosition)GetKeyFrameAtIndex(index+2);
						saPointArrayBufferForHermiteSpline[3] = p2kF.position;
					}
				}
			}
			
			// mu is mapped from the range 0 to 1 into 0.25 to 0.5. For example, mu = 0.5 becomes
			// 0.375. The spline evaluator is assumed to cover the middle segment over this range
			// of its parameter.
			mu *= 0.25f;
			mu += 0.25f;
			
			Vector3Double result = Vector3Double.zero;
			Vector3 p0Tensions = keyFrame.splineTensionValues;
			Vector3 p1Tensions = p1kF.splineTensionValues;
			
			// Separate tensions are used only when both this point's outgoing value (Y) and the
			// next point's incoming value (X) are positive.
			if(p0Tensions.y <= 0 || p1Tensions.x <= 0)
				result = Spline.EvaluateSplineWithAutoTension(ref PositionManager.saPointArrayBufferForHermiteSpline, false, mu);
			else
				result = Spline.EvaluateSplineWithSeperateTensions(ref PositionManager.saPointArrayBufferForHermiteSpline, p0Tensions.y,  p1Tensions.x, false, false, mu);	
			
			return result;
		}
		
		/// <summary>
		/// Restores defaults. 
		/// Mostly an empty operation.
		/// </summary>
		public void RestoreDefaults()
		{
			mvPosition = Vector3Double.zero;
		}
		
		/// <summary>
		/// Calculates and stores the length of the spline at the given distance.
		/// </summary>
		public void CalculatePositionSplineLength(int segmentCount, ref Vector2Double[] returnArray)
		{
			int count = maKeyFrameList.Count;
			
			if(count == 0)
				return;
			
			// The step is count/segmentCount, so the samples run up to just below index count.
			// returnArray must hold at least segmentCount entries.
			double segmentLength = (double)count / (double)segmentCount;
			// Each entry of returnArray holds the index in x and the cumulative distance in y.
			double idx = 0f;
			
			Vector3Double lastPosition = Vector3Double.zero;
			double totalDistance = 0;
			
			for(int i = 0; i < segmentCount; i++)
			{
				int intIndex = (int)Math.Floor(idx);
				double mu = idx - intIndex;
				KFPosition keyFrame = (KFPosition)GetKeyFrameAtIndex(intIndex);
				Vector3Double position = CalculateHermitePosition(keyFrame, mu);
				
				if(i != 0)
				{
					totalDistance += (position - lastPosition).magnitude;
				}	
				
				returnArray[i] = new Vector2Double(idx, totalDistance);
				lastPosition = position;
				idx += segmentLength;
			}
		}
		
		/// <summary>
		/// Returns the total distance between two points in the spline.
		/// Uses the provided distances in the cachedDistance array.
		/// Parameter, pxDistance, = the distance from 0 to index0, regardless of referenced distances.
		/// </summary>
		public double GetDistanceFromIndexF(float index0, float index1, ref Vector2Double[] cachedDistances, ref int piStartIndex, ref double pxDistance)
		{
			bool found = false;
			double retDistance = 0;
			piStartIndex = 0;
			double xDistance = 0;
			
			for(int i = 0; i < cachedDistances.Length; i++)
			{
				Vector2Double cachedDistance = cachedDistances[i];
				
				if(cachedDistance.x < index0)
					continue;
				
				// At the first sample past index0, the distance from 0 to index0 is interpolated
				// linearly from the previous sample.
				if(cachedDistance.x > index0 && !found)
				{
					found = true;
					piStartIndex = i;
					Vector2Double lastD = i == 0 ? new Vector2Double(index0, 0) : cachedDistances[i-1];
					double mu = (index0 - lastD.x)/(cachedDistance.x - lastD.x);
					xDistance = mu * (cachedDistance.y - lastD.y) + lastD.y;
				}
				
				if(cachedDistance.x >= index1)
				{
					Vector2Double lastD = i == 0 ? new Vector2Double(index1, 0) : cachedDistances[i-1];
					double mu = (index1 - lastD.x)/(cachedDistance.x - lastD.x);
					retDistance = mu * (cachedDistance.y - lastD.y) + lastD.y - xDistance;
					break;
				}
				
				
				// If index1 lies beyond the last sample, the distance is cut off at the last
				// cached value.
				if(i == cachedDistances.Length-1)
					retDistance = cachedDistance.y - xDistance;
			}
			
			//Distance from 0 to index0, regardless of referenced distances.
			pxDistance = xDistance;
			return retDistance;
		}
		
		/// <summary>
		/// Returns float index at the closes provided distance.
		/// </summary>
		public float GetIndexFAtDistance(double distance, ref Vector2Double[] cachedDistance, int seekOffset)
		{
			double retX = 0.0d;
			
			for(int i = seekOffset; i < cachedDistance.Length; i++)
			{
				Vector2Double cachedD = cachedDistance[i];
				
				// The distance is compared after a cast to float, so very large distances can
				// match early.
				if((float)cachedD.y  >=  distance)
				{
					Vector2Double lastD = i == 0 ? new Vector2Double(cachedD.x, 0) : cachedDistance[i-1];
					double mu = 0.0d;
					// A zero-length step gives mu = 0, which avoids division by zero.
					if((cachedD.y - lastD.y) != 0.0d)
					{
						mu =  (distance  - lastD.y)/((cachedD.y - lastD.y));
					}
					retX = mu * (cachedD.x - lastD.x);
					retX += lastD.x;
					break;
				}
				
				
				// A distance beyond the table returns the last cached index.
				if(i == cachedDistance.Length-1)
					retX =  cachedD.x;
			}
			
			
			return (float)retX ;
		}
		
	}
}
