/*
 * Field-of-view keyframe that holds either a direct field of view or a target pixel width,
 * selected by FovType. Both constructors start the unused target at its default of 60 or 32 and
 * fill only the one the type selects. The serialised form mirrors the text constructor field by
 * field.
 */
using System;
using System.Globalization;
using System.Text;

namespace SCKeyFrameSystem
{
    /// <summary>
    /// Encapsulates a field of view keyframe, implements ToString();
    /// </summary>
    public class KFFov : KeyFrame
    {
        public enum FovType
        {
            FOV = 0,
            PixelWidth
        }
        FovType      meFOVType;
        float        mfTargetFOV;
        float        mfTargetPixelWidth;
        SelectableObject mObjectToFollow;

        /// <summary>
        /// objectToFollow is stored whatever the type, but only the pixel-width form writes it out.
        /// </summary>
        public KFFov (InterpolationStyle interpolation,
                    PointType pointType,
                    double time,
                    FovType fovType,
                    float targetParameter,
                    SelectableObject objectToFollow = null)
        : base (Type.FOV, interpolation, pointType, time)
        {
            mfTargetFOV = 60.0f;
            mfTargetPixelWidth = 32.0f;
            
            meFOVType = fovType;
            
            switch(fovType)
            {
                case FovType.FOV:
                    mfTargetFOV = targetParameter;
                    break;
                case FovType.PixelWidth:
                    mfTargetPixelWidth = targetParameter;
                    break;
            }
            
            mObjectToFollow = objectToFollow;
        }
        
        /// <summary>
        /// Reads the type code after the base fields, then one float. The pixel-width form also
        /// reads a string naming the object to follow. A code outside FovType matches neither case
        /// and leaves both targets at zero.
        /// </summary>
        public KFFov ( DataString data ) : base(data)
        {
            meFOVType = (FovType)data.GetInt();
            
            switch(meFOVType)
            {
                case FovType.FOV:
                    mfTargetFOV = data.GetFloat();
                    mfTargetPixelWidth = 32.0f;
                    mObjectToFollow = null;
                    break;
                case FovType.PixelWidth:
                    mfTargetPixelWidth = data.GetFloat();
                    mObjectToFollow = getPlanetFromString( data.GetString() );
                    mfTargetFOV = 60.0f;
                    break;
            }
        }

        public FovType FOVType
        {
            get { return meFOVType; }
        }
        
        public float targetFOV
        {
            get { return mfTargetFOV; }
        } 
        
        public float targetPixelWidth
        {
            get { return mfTargetPixelWidth; }
        } 
        
        /// <summary>
        /// Only the target field of view is shown, so a pixel-width keyframe prints 60 here.
        /// </summary>
        public override string ToString ()
        { 
            return String.Format ("<KFFov> Shot {0}, TargetFOV = {1} Time/Index = {2:F3}", miShotIndex, mfTargetFOV, mdTime);			
        }
        
        public override string GetDataAsString()
        {
            const string colonFormat = "{0},{1},{2}";
            const string spaceFormat = "{0},{1},{2},{3}";
            
            string baseString = base.GetDataAsString();
            
            string returnString;
            
            // Writes "base,type,targetFOV" for the field-of-view form and "base,type,width,object"
            // for the pixel-width form, which is the same order the text constructor reads.
            switch(meFOVType)
            {
                default:
                case FovType.FOV:
                    returnString = string.Format(CultureInfo.InvariantCulture, colonFormat, baseString, (int)meFOVType, mfTargetFOV);
                    break;
                case FovType.PixelWidth:
                    returnString = string.Format(CultureInfo.InvariantCulture, spaceFormat, baseString, (int)meFOVType, mfTargetPixelWidth, getEnumFromPlanetAsString(mObjectToFollow));
                    break;
            }
            return returnString;
        }    
    }
}
