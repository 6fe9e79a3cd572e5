using Planets;
using UnityEngine;

namespace SCKeyFrameSystem
{
    /// <summary>
    /// Manages keyframes for the camera's Field of View (FOV)
    /// </summary>
    public class FOVManager : KeyFrameManager
    {
        /// <summary>
        /// Starts at 60 degrees; with no keyframes this value is returned unchanged.
        /// </summary>
        float mfFOV;
        
        public FOVManager ()
        {
            mfFOV = 60.0f;
        }
        
        /// <summary>
        /// Updates the internal FOV representation.
        /// </summary>
        /// <param name="timeElapsed">The time elapsed (in seconds) since the start of the camera path.</param>
        /// <param name="position">The camera position.</param>
        public float Update(double timeElapsed, Vector3Double position)   
        {            
            // Return early if there are no keyframes
            if(maKeyFrameList.Count == 0)
                return mfFOV;
 
            // This is where we use the time elapsed and pass it to the 
            // interpolators to calculate the appropriate position.
            
            // If there is only one keyframe then we can just get the position from that.
            if (maKeyFrameList.Count == 1)
            {
                KFFov fov = (KFFov)maKeyFrameList[ 0 ];
                mfFOV = calculateFrameFOV(fov, position);
                return mfFOV;
            }
            // Extract the current and next kyframes
            KeyFrame thisKeyFrame, nextKeyFrame;
            GetKeyframesAtTimeElapsed(timeElapsed, out thisKeyFrame, out nextKeyFrame);

            KFFov thisframe = (KFFov)thisKeyFrame;
            KFFov nextframe = (KFFov)nextKeyFrame;

            // Normalised mu value gives the mix ratio between the keyframes so we know
            // where beteween the frames the position should be.
            double mu = GetMu(timeElapsed, thisframe, nextframe);

            // Dependent on the interpolation mode we have different calculations for 
            // how the position is arrived at.
            KeyFrame.InterpolationStyle mode = thisframe.interpolationStyle;
            
            // Special flag to identify the same keyframe - override the interp style as step
            if( thisframe == nextframe )
                mode = KeyFrame.InterpolationStyle.Step;

            // Both ends are resolved to plain FOV values first, so pixel-width frames blend in the
            // same units as FOV frames.
            float thisFrameFOV = calculateFrameFOV(thisframe, position);
            float nextFrameFOV = calculateFrameFOV(nextframe, position);

            switch( mode )
            {
                // Bezier and Basis spline interpolation has the same result when there are only four or less control points
                // so we just use the same code technically buzzer spline will arrive at the same result 
                // presuming a complete set of points with neighbours.
                case KeyFrame.InterpolationStyle.Bezier :
                // Bezier and Catmull deliberately fall through into the eased blend, so all three
                // give the same smoothstep curve.
                case KeyFrame.InterpolationStyle.Catmull :

                // Ease means that we apply a cosine response to the mu value
                case KeyFrame.InterpolationStyle.Ease :
                    // Smoothstep eases in and out. mu 0.25 becomes 0.15625, so at a quarter of the
                    // way the FOV has changed by about 16% of the gap.
                    mu = ( mu ) * ( mu ) * ( 3 - 2 * ( mu ) );
                    mfFOV = Mathf.Lerp(thisFrameFOV, nextFrameFOV, (float)mu);
                    break;        
                
                // Linear interpolation is a weighted average of the FOVs ofthe two frames
                case KeyFrame.InterpolationStyle.Linear :
                    mfFOV = Mathf.Lerp(thisFrameFOV, nextFrameFOV, (float)mu);
                    break;
                
                // Step = snap to first frame if not on the final frame interval
                case KeyFrame.InterpolationStyle.Step :
                    // mu only reaches 1 at or after the next keyframe, so a step holds the earlier
                    // value for the whole interval.
                    if(mu >= 1.0)
                        mfFOV = nextFrameFOV;
                    else
                        mfFOV = thisFrameFOV;
                    break;
            }
            
            return mfFOV;
        }    

        /// <summary>
        /// Calculates the final FOV value stored in the frame based on its 
        /// stored type.
        /// </summary>
        /// <returns>The frame F.</returns>
        /// <param name="keyFrame">Frame to calculate.</param>
        private float calculateFrameFOV(KFFov keyFrame, Vector3Double position)
        {
            KFFov.FovType type = keyFrame.FOVType;
            
            switch(type)
            {
                // Unknown types are treated as a plain FOV.
                default:
                case KFFov.FovType.FOV:
                    return keyFrame.targetFOV;
                case KFFov.FovType.PixelWidth:
                    return calculateFrameFromPixelWidth(keyFrame, position);
            }
        }
        
        /// <summary>
        /// Calculates the FOV value based on a target pixel width
        /// </summary>
        /// <returns>The frame FOV from pixel width.</returns>
        /// <param name="keyFrame">Key frame.</param>
        private float calculateFrameFromPixelWidth(KFFov keyFrame, Vector3Double position)
        {
            float frameFromPixelWidth = keyFrame.targetPixelWidth; // to solve for this
            // The result scales linearly with the stored width; for example, a width of 32 gives
            // 1920.
            float renderWidth = 60.0f * frameFromPixelWidth;
            
            return renderWidth;
        }
        
        public void RestoreDefaults()
        {
            mfFOV = 60.0f;
        }

    }    
}
