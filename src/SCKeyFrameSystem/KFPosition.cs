using UnityEngine;
using System;
using System.Globalization;
using Planets;

namespace SCKeyFrameSystem
{
	/// <summary>
	/// KFPosition contains all data necessary to determine a camera's position in space.
	/// </summary>
	public class KFPosition : KeyFrame  
	{
		/// <summary>
		/// Stored positions are in unscaled units; the position getter multiplies by this, and
		/// GetSplineBounds divides by it again. With a value of 5000, a stored x of 0.002 becomes
		/// 10 scene units.
		/// </summary>
		public const double POSITION_SCALE = 5000.0; //Scale of universe.

		public enum PositionType
		{
			Travel,			//Fly from point to point.
			FollowPlanet	//Follow planet around with FollowMode
		}
		
		private PositionType mePositionType;			//Type of position stored.
		private Vector3Double mvTargetPosition;			//Target position to travel to.
		private Vector3Double mvFollowOffset;			//Offset position for following.
		private SelectableObject mObjectToFollow;		//Object to follow around.

		/// <summary>
		/// Create a KFPosition instance for a Travel position. Requires interpolation type, point type, time, 
		/// and a target position to travel to.
		/// </summary>
		public KFPosition(InterpolationStyle interpolation,
		                  PointType pointType, 
		                  double time,
		                  Vector3Double targetPosition) : base(Type.Position, interpolation, pointType, time)
		{
			mePositionType = PositionType.Travel;
			mvTargetPosition = targetPosition;
			mvFollowOffset = Vector3Double.zero;
			mObjectToFollow = null;
		}

		/// <summary>
		/// Create a KFPosition instance for a Follow position. Requires interpolation type, point type, time, 
		/// the planet to follow, and an offset from that planet to track around.
		/// </summary>
		public KFPosition(InterpolationStyle interpolation,
		                  PointType pointType, 
		                  double time,
		                  SelectableObject followPlanet, 
		                  Vector3Double offsetPosition) : base(Type.Position, interpolation, pointType, time)
		{
			mePositionType = PositionType.FollowPlanet;
			mvTargetPosition = Vector3Double.zero;
			mvFollowOffset = offsetPosition;
			mObjectToFollow = followPlanet;
		}
		
		/// <summary>
		/// Load a KFPosition instance from a string of data.
		/// </summary>
		public KFPosition(DataString data) : base(data)
		{	
			// The field order must match what GetDataAsString writes after the base fields: the
			// position type first, then either three target components, or three offset components
			// followed by a planet name.
			mePositionType = (PositionType)data.GetInt();
			
			switch(mePositionType)
			{
			case PositionType.Travel:
				mObjectToFollow = null;
				mvFollowOffset = Vector3Double.zero;
				mvTargetPosition = data.GetVector3Double();
				break;
			case PositionType.FollowPlanet:
				mvTargetPosition = Vector3Double.zero;
				// The saved offset has the ecliptic rotation removed on load, and GetDataAsString
				// turns it back by the ecliptic.
				mvFollowOffset = Planets.Planets.RotateVectorByInverseEcliptic(data.GetVector3Double()); //need to remove ecliptic.
				// The name is parsed case-insensitively into the Names enum. A name that does not
				// parse makes Enum.Parse throw, and then the whole load fails.
				mObjectToFollow = getPlanetFromString(data.GetString());
				break;
			}
		}

		/// <summary>
		/// Gets the position.
		/// </summary>
		/// <value>The position.</value>
		public Vector3Double position
		{
			get {
				Vector3Double returnPos = Vector3Double.zero;
				
				switch(mePositionType)
				{
				case PositionType.Travel:
					returnPos = mvTargetPosition;
					break;
				case PositionType.FollowPlanet:
					// Only a Planet has a heliocentric position. Any other followed object, or
					// null, leaves returnPos at zero, and the camera then sits at the origin.
					Planets.Planet planet = mObjectToFollow as Planets.Planet;
					if(planet != null)
					{
						returnPos = planet.positionHeliocentric;
						Vector3Double offset = mvFollowOffset;
						returnPos += offset;
					}
					break;
				}

				/* Scale and return the position. */
				return (returnPos * POSITION_SCALE);
			}
		}

		/// <summary>
		/// Gets the spline terminator point, for interpolation spline calculation.
		/// </summary>
		/// <value>The spline terminator.</value>
		public Vector3Double splineTerminator
		{
			// The terminator is the scaled position plus an offset that is not scaled, so the
			// offset must already be in scene units.
			get{return position + mvSplineTerminatePointOffset;}
		}

		/// <summary>
		/// For debugging.
		/// </summary>
		public override string ToString()
		{
			return string.Format ("<KFPosition> Shot {0}, Position = {1} Time/Index = {2:F3}", this.miShotIndex, this.position.ToStringPrecise(), this.mdTime);
		}

		/// <summary>
		/// Turn this instance into a string of data.
		/// </summary>
		public override string GetDataAsString()
		{
			string retString = base.GetDataAsString();
			
			switch(mePositionType)
			{
			case PositionType.Travel:
				// F15 keeps fifteen decimals, so the target survives a round trip at double
				// precision.
				return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2:F15},{3:F15},{4:F15}", retString, (int)mePositionType, mvTargetPosition.x, mvTargetPosition.y, mvTargetPosition.z);
			case PositionType.FollowPlanet:
				// getEnumFromPlanetAsString casts to Planet, so a follow keyframe whose object is
				// not a Planet cannot be saved.
				Vector3 offset = Planets.Planets.RotateVectorByEcliptic((Vector3)mvFollowOffset);
				return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2:F15},{3:F15},{4:F15},{5}", retString, (int)mePositionType, offset.x, offset.y, offset.z, this.getEnumFromPlanetAsString(mObjectToFollow));
			default:
				return retString;
			}
		}
	}
}
