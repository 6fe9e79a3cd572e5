/*
 * Look-at keyframe that aims the camera in one of four ways: at a fixed point, at a fixed
 * rotation, at a followed object plus an offset, or ahead along the path by a time plus an offset.
 * Each constructor fills only the fields its type uses, and the rest keep their initial values
 * (zero vectors, identity rotation, one second ahead). The text constructor and GetDataAsString
 * share a per-type field layout that ends with the roll offset. The point and angle getters return
 * neutral values for types that do not use them.
 */
using System;
using System.Globalization;
using System.Text;
using SCUtils;
using UnityEngine;
using Planets;

namespace SCKeyFrameSystem
{
    /// <summary>
    /// Encapsulates a lookAt keyframe
    /// </summary>
    public class KFLookAt : KeyFrame
    {
        public enum LookAtType
        {
            Point = 0,
            Angle,
            Planet,
            Ahead
        }
        LookAtType                          meLookAtType;
        Vector3Double                       mvTargetPoint = Vector3Double.zero;
        Quaternion                          mqTargetAngle = Quaternion.identity;
        Vector3Double                       mvFollowOffset = Vector3Double.zero;
        /// <summary>
        /// Only the text form of the Ahead type replaces this value; every constructor that takes
        /// arguments leaves it at one.
        /// </summary>
        float                               mfTimeAheadToLookAt = 1.0f;
        float                               mfRollOffset;
        SelectableObject    mObjectToFollow;

        
        /// <summary>
        /// Builds a Planet-type keyframe whose follow offset stays zero.
        /// </summary>
        public KFLookAt ( InterpolationStyle interpolation,
                    PointType pointType,
                    double time,
                    SelectableObject objectToFollow,
                    float roll = 0.0f )
        : base (Type.LookAt, interpolation, pointType, time)
        {
            meLookAtType = LookAtType.Planet;
            mObjectToFollow = objectToFollow;
            mfRollOffset = roll;
        }
        
        public KFLookAt ( InterpolationStyle interpolation,
                    PointType pointType,
                    double time,
                    Quaternion rotation)
        : base (Type.LookAt, interpolation, pointType, time)
        {
            meLookAtType = LookAtType.Angle;
            mqTargetAngle = rotation;
        }
        
        /// <summary>
        /// targetVector becomes the follow offset for Planet and Ahead and the target point for
        /// Point. It is ignored for Angle, which uses rotation instead. objectToFollow is kept for
        /// any type.
        /// </summary>
        public KFLookAt ( InterpolationStyle interpolation,
                    PointType pointType,
                    double time,
                    LookAtType lookAtType,
                    Quaternion rotation,
                    Vector3Double targetVector,
                    SelectableObject objectToFollow = null)
        : base (Type.LookAt, interpolation, pointType, time)
        {
            meLookAtType = lookAtType;
            
            switch(meLookAtType)
            {
            case LookAtType.Planet:
            case LookAtType.Ahead:
                mvFollowOffset = targetVector;
                break;
            case LookAtType.Angle:
                mqTargetAngle = rotation;
                break;
            case LookAtType.Point:
                mvTargetPoint = targetVector;
                break;
            }
            
            mObjectToFollow = objectToFollow;
        }
        
        /// <summary>
        /// Field order after the type code: Point reads a vector, and Angle reads three Euler
        /// degrees. Planet reads an offset vector and then an object name, and Ahead reads the
        /// look-ahead time and then an offset. The roll float comes last in every case.
        /// </summary>
        public KFLookAt( DataString data ) : base(data)
        {
            meLookAtType = (LookAtType)data.GetInt();

            switch(meLookAtType)
            {
            case LookAtType.Point:
                mvTargetPoint = data.GetVector3Double();
                break;
            case LookAtType.Angle:
                Debug.LogWarning("Converting Euler Angle to Quaternion");
                Vector3Double angle = data.GetVector3Double();
                
                // Angle data on disk is Euler degrees, and saving writes the same three values.
                Quaternion yRotation = Quaternion.Euler(0, (float)angle.y, 0);
                Quaternion xRotation = Quaternion.Euler((float)angle.x, 0, 0);
                Quaternion zRotation = Quaternion.Euler(0, 0, (float)angle.z);

                // Multiplying y by x by z applies the z rotation first, then x, then y, which is
                // the same order Unity's Quaternion.Euler uses for three angles.
                mqTargetAngle = (yRotation*xRotation*zRotation);
                break;
            case LookAtType.Planet:
                // Planet offsets are stored in ecliptic terms and converted on load. Saving turns
                // the offset back by the ecliptic.
                mvFollowOffset = Planets.Planets.RotateVectorByInverseEcliptic( data.GetVector3Double() );
                mObjectToFollow = getPlanetFromString( data.GetString() );
                break;
            case LookAtType.Ahead:
                mfTimeAheadToLookAt = data.GetFloat();
                mvFollowOffset = data.GetVector3Double();
                break;
            }
            
            mfRollOffset = data.GetFloat();
        }

        
        public LookAtType lookAtType
        {
            get { return meLookAtType; }
        }

        public float timeAheadToLookAt
        {
            get { return mfTimeAheadToLookAt; }
        }

        public float rollOffset
        {
            get { return mfRollOffset; }
            set { mfRollOffset = value;}
        }
        
        /// <summary>
        /// A type outside the enum prints in the Point layout.
        /// </summary>
        public override string ToString()
        {
            switch( meLookAtType )
            {
            case LookAtType.Point:
            default:
                return String.Format( "<KFLookAt> Shot {0}, Type = {1}, Point = {2}, roll = {3}, Time/Index = {4:F3}", miShotIndex, meLookAtType.ToString(), mvTargetPoint.ToString(), mfRollOffset, mdTime );			
            case LookAtType.Angle:
                return String.Format( "<KFLookAt> Shot {0}, Type = {1}, Angle = {2}, roll = {3}, Time/Index = {4:F3}", miShotIndex, meLookAtType.ToString(), mqTargetAngle.ToString(), mfRollOffset, mdTime );			
            case LookAtType.Planet:
                return String.Format( "<KFLookAt> Shot {0}, Type = {1}, Offset = {2} {3}, roll = {4}, Time/Index = {5:F3}", miShotIndex, meLookAtType.ToString(), mvFollowOffset.ToString(), getEnumFromPlanetAsString(mObjectToFollow), mfRollOffset, mdTime );			
            case LookAtType.Ahead:
                return String.Format( "<KFLookAt> Shot {0}, Type = {1}, Offset = {2}, roll = {3}, Time/Index = {4:F3}", miShotIndex, meLookAtType.ToString(), mvFollowOffset.ToString(), mfRollOffset, mdTime );			
            }
        }         
        
        /// <summary>
        /// Point and Angle share the six-field layout. Ahead puts the look-ahead time, with default
        /// number formatting, before the three offset components. A type outside the enum writes
        /// only the base fields.
        /// </summary>
        public override string GetDataAsString()
        {		
            const string formatStringPosition = "{0},{1},{2:F15},{3:F15},{4:F15},{5}"; 
            const string formatStringObject   = "{0},{1},{2:F15},{3:F15},{4:F15},{5},{6}"; 
            const string formatStringAhead    = "{0},{1},{2},{3:F15},{4:F15},{5:F15},{6}";
            string returnString;
            
            string baseString = base.GetDataAsString();	
            
            switch(meLookAtType)
            {
            case LookAtType.Point:
                returnString = string.Format(CultureInfo.InvariantCulture, formatStringPosition, baseString, (int)meLookAtType, mvTargetPoint.x, mvTargetPoint.y, mvTargetPoint.z, mfRollOffset);
                break;
            case LookAtType.Angle:
                // The rotation is written back as Unity euler angles. These can differ in value
                // from the loaded angles while describing the same rotation; for example, -30 can
                // come back as 330.
                returnString = string.Format(CultureInfo.InvariantCulture, formatStringPosition, baseString, (int)meLookAtType, mqTargetAngle.eulerAngles.x, mqTargetAngle.eulerAngles.y, mqTargetAngle.eulerAngles.z, mfRollOffset);
                break;
            case LookAtType.Planet:
                // The offset passes through a float Vector3 for the ecliptic rotation, so the 15
                // written decimals carry only float precision.
                Vector3 offset = Planets.Planets.RotateVectorByEcliptic( (Vector3)mvFollowOffset );
                returnString = string.Format(CultureInfo.InvariantCulture, formatStringObject, baseString, (int)meLookAtType, offset.x, offset.y, offset.z, getEnumFromPlanetAsString(mObjectToFollow), mfRollOffset);					
                break;
            case LookAtType.Ahead:
                returnString = string.Format(CultureInfo.InvariantCulture, formatStringAhead, baseString, (int)meLookAtType, mfTimeAheadToLookAt, mvFollowOffset.x, mvFollowOffset.y, mvFollowOffset.z, mfRollOffset);					
                break;
            default:
                returnString = baseString;
                break;
            }        
            return returnString;
        }
        
        /// <summary>
        /// For Planet, the point is the followed object's heliocentric position plus the offset,
        /// and it stays zero if that object is not a Planets.Planet. Angle and Ahead also give
        /// zero.
        /// </summary>
        public Vector3Double point
        {
            get {
                Vector3Double retVec = Vector3Double.zero;
                switch( meLookAtType )
                {
                case LookAtType.Point:
                    retVec = mvTargetPoint;
                    break;
                case LookAtType.Planet:
                    
                    Planets.Planet thePlanet = mObjectToFollow as Planets.Planet;
                    if( thePlanet != null )
                    {
                        retVec = thePlanet.positionHeliocentric + mvFollowOffset;
                        
                    }
                    break;
                }
                return retVec;
            }
        }
        
        public Quaternion angle
        {
            get { 
                if( meLookAtType == LookAtType.Angle )
                    return mqTargetAngle;
                else 
                    return Quaternion.identity;
            }
        }        
    }    
}
