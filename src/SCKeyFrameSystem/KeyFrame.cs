using UnityEngine;
using System.Text.RegularExpressions;
using Planets;

namespace SCKeyFrameSystem
{
	/// <summary>
	/// Keyframe. Holds data for a particular keyframe.
	/// </summary>
	public class KeyFrame : System.IComparable<KeyFrame>
	{
		public enum InterpolationStyle
		{
			Step = 0,	//Stepping does not interpolate between two keyframes. The position is constant.
			Linear,		//Linearly moves between two keyframes.
			Bezier,		//Bezier tangent method. A tangent point is used to determine how long before and after a keyframe the curve is tangent.
			Catmull,	//Catmull Interpolation. No control points are necessary. Much simpler to use than splines or beziers.
			Ease,
			Quadratic,
			Cubic,
			Quartic,
			Quintic,
			Slerp,      //For rotations, linearly interpolate but using slerp instead of lerp.
			Slease      //For rotations, linearly interpolate but using slerp|ease instead of lerp|ease.
		};
		
		public enum PointType
		{
			Start,		//Typically the first point of a Keyframe spline. It has a tangent at the beginning, but not at the ending.
			Middle,		//A point for spline calculations with a tangent point at both the beginning and end.
			End			//The end of a spline. This point is tangent only on the beginning tangent point.
		};
		
		/// <summary>
		/// Keyframe data types.
		/// </summary>
		public enum Type
		{
			NoType = 0,		//No Keyframe type. Default.
			Position,		//A point in space where a camera stops.
			LookAt,			//Target for the camera to look at, can either be an expicit point or a planet.
			Velocity,		//Travel velocity between two Position paths. Velocity can become a step instead of a curve if selected.
			FOV,			//Field of view setting at a particular point in time.
			DateTime,		//Date and time setting for the solar system.
			Settings,		//Settings to be executed when a PointType.Start position is reached.
			ShotMetaData,
			NumberOfTypes
		}
		
		protected Vector3Double mvSplineTerminatePointOffset; //Offset from the position that creates the terminator point for spline interpolation.
		/// <summary>
		/// A tension of zero or below means no tension was set, and the spline then uses automatic
		/// tension. The constructor defaults X and Y to -1 for this reason.
		/// </summary>
		protected Vector3 mvSplineTensionValues;		        //Spline tension = X: this point, Y: Last point, Z: closed spline or not
		
		protected Type meType;							//Local variable indicating the type of KeyFrame.
		private InterpolationStyle meInterpolationStyle;	//Local variable indicating the interpolation style to use for this keyframe.
		private PointType mePointType;						//Local variable indicating the type of point this keyframe is.
		
		protected double mdTime;							//The time at which this keyframe exists.
		protected int miShotIndex;							//An index for keeping track of CameraShot materializations.
		/// <summary>
		/// It is read and saved but has no accessor here.
		/// </summary>
		protected int miGroupIndex;						//Group index is an undocumented feature for keeping keyframes at the right keyframe indexes.
		
		/// <summary>
		/// Constructor that takes DataString setting the keyframe to the parsed data.
		/// </summary>
		/// <param name="data">DataString containing keyframe.</param>
		public KeyFrame(DataString data)
		{
			// The read order must match the field order in GetDataAsString exactly. Subclasses
			// read their own fields only after this constructor has consumed these eight.
			meType = (Type)data.GetInt();
			meInterpolationStyle = (InterpolationStyle)data.GetInt();
			mePointType = (PointType)data.GetInt();
			mdTime = data.GetDouble();
			// The offset is read as a float Vector3, so double precision is lost on reload even
			// though it is saved with the default double formatting.
			mvSplineTerminatePointOffset = (Vector3Double)data.GetVector3();
			mvSplineTensionValues = data.GetVector3();
			miShotIndex = data.GetInt();
			miGroupIndex = data.GetInt();
		}
		
		/// <summary>
		/// Constructor. Takes basic keyframe data.
		/// </summary>
		/// <param name="keyFrameType">Keyframe type.</param>
		/// <param name="interpolationType">Interpolation type.</param>
		/// <param name="pointType">Point type.</param>
		/// <param name="timeStamp">Time stamp.</param>
		public KeyFrame(Type keyFrameType,
		                InterpolationStyle interpolationType,
		                PointType pointType,
		                double timeStamp)
		{
			meType = keyFrameType;
			meInterpolationStyle = interpolationType;
			mePointType = pointType;
			mdTime = timeStamp;
			// The X and Y values of -1 select automatic tension in
			// PositionManager.CalculateHermitePosition.
			mvSplineTensionValues = new Vector3(-1.0f, -1.0f, 0.0f);
			mvSplineTerminatePointOffset = Vector3Double.zero;
			miShotIndex = 0;
			miGroupIndex = 0;
		}
		
		/// <summary>
		/// Sets the spline terminate point offset. 
		/// This stores how the position is to be offset for a Hermitian spline calculation.
		/// This value is set by the KeyFrame system, and not usually by the user.
		/// </summary>
		public Vector3Double splineTerminatePointOffset 
		{	set { mvSplineTerminatePointOffset = value; }}
		
		/// <summary>
		/// Gets the spline tension values.
		/// </summary>
		public Vector3 splineTensionValues
		{	get{ return mvSplineTensionValues; }}
		
		/// <summary>
		/// Sets the spline tension value for the X axis.
		/// </summary>
		public float splineTensionValuesX
		{ set{ mvSplineTensionValues.x = value; }}
		
		/// <summary>
		/// Gets the type of this keyframe.
		/// </summary>
		public Type type
		{	get{return meType;}}
		
		/// <summary>
		/// Gets the interpolation style.
		/// </summary>
		public InterpolationStyle interpolationStyle
		{	get{return meInterpolationStyle;}}
		
		/// <summary>
		/// Gets the type of the point, eg start, middle, end of Catmull or Bezier splines.
		/// </summary>
		public PointType pointType
		{	get{return mePointType;}}
		
		/// <summary>
		/// Gets or sets the time. This is the time index at which this keyframe is located within the spline.
		/// </summary>
		public double time
		{	get{ return mdTime; }  set{ mdTime = value; }}
		
		/// <summary>
		/// Gets or sets the shot index for this keyframe.
		/// </summary>
		/// <value>The index of the shot.</value>
		public int shotIndex
		{	get {return miShotIndex;}	set{miShotIndex = value;}}
		
		/// <summary>
		/// Gets a string representation of this keyframe. Useful for debugging.
		/// </summary>
		public override string ToString()
		{
			return string.Format ("<KeyFrame> Type {0} Shot {1}, Time/Index = {2:F3}", this.meType.ToString(), this.miShotIndex, this.mdTime);
		}
		
		/// <summary>
		/// Gets this keyframe as a string of data.
		/// </summary>
		public virtual string GetDataAsString()
		{
			// Only the time uses F15. The other values use default formatting and are separated by
			// commas, so the values are written with the invariant culture.
			return string.Format(System.Globalization.CultureInfo.InvariantCulture,
			                     "{0},{1},{2},{3:F15},{4},{5},{6},{7},{8},{9},{10},{11}", 
			                     (int)meType, 
			                     (int)meInterpolationStyle,  
			                     (int)mePointType, 
			                     mdTime,
			                     mvSplineTerminatePointOffset.x,
			                     mvSplineTerminatePointOffset.y,
			                     mvSplineTerminatePointOffset.z,
			                     mvSplineTensionValues.x,
			                     mvSplineTensionValues.y,
			                     mvSplineTensionValues.z,
			                     miShotIndex,
			                     miGroupIndex);
		}
		
		/// <summary>
		/// Convert a string into a SelectableObject.
		/// </summary>
		/// <param name="planetString">The planet name in text.</param>
		protected SelectableObject getPlanetFromString(string planetString)
		{
			Names enumName = (Names)System.Enum.Parse(typeof(Names), planetString, true);
			return Planets.Planets.GetPlanet(enumName);
		}
		
		/// <summary>
		/// Convert a SelectableObject into a string
		/// </summary>
		/// <returns>The enum from planet as string.</returns>
		/// <param name="selectableObject">Selectable object.</param>
		protected string getEnumFromPlanetAsString(SelectableObject selectableObject)
		{
			// This is a direct cast: any SelectableObject that is not a Planet throws
			// InvalidCastException, and a null argument throws NullReferenceException.
			Planet planet = (Planet)selectableObject;
			return planet.ename.ToString();
		}
		
		/// <summary>
		/// Compare this instance to another keyframe for the purpose of sorting.
		/// </summary>
		/// <param name="otherKeyFrame">Other key frame.</param>
		public int CompareTo(KeyFrame otherKeyFrame)
		{
			// Null sorts before any keyframe. Keyframes with equal times compare equal, so their
			// order after sorting is not fixed.
			if(otherKeyFrame == null)
				return 1;
			else
				return this.mdTime.CompareTo(otherKeyFrame.mdTime);
		}
	}
}
