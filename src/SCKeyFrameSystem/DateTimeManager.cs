namespace SCKeyFrameSystem
{
    /// <summary>
    /// This class manages the date time keyframes.
    /// Manages a system of keyframes plotted along a date and time axis relates to 
    /// KFPosition keyframes that do the same for camera position
    /// </summary>
    public class DateTimeManager : KeyFrameManager
    {
        /// <summary>
        /// This value is kept between updates, so with no keyframes Update returns the last date it
        /// computed.
        /// </summary>
        double mdDateTime;
        
        public DateTimeManager()
        {
            mdDateTime = 0;
        }

        /// <summary>
        /// Updates the date time for the specified time elapsed.
        /// </summary>
        /// <param name="timeElapsed">The time elapsed.</param>
        public double Update( double timeElapsed )
        {
            // Return early if there are no keyframes
            if(maKeyFrameList.Count == 0)
               return mdDateTime;
 
            // This is where we use the time elapsed and pass it to the 
            // interpolators to calculate the appropriate position.
            
            // If there is only one keyframe then we can just get the date (time) from that.
            if (maKeyFrameList.Count == 1)
            {
                // No interpolation just set the date to that of the hte single keyframe.
                KFDateTime date = (KFDateTime)maKeyFrameList[ 0 ];
                mdDateTime = date.dateTime;
                return mdDateTime;
            }
            // There are several keyframes.

            // Extract the current and next kyframes
            KeyFrame thisKeyFrame;
            KeyFrame nextKeyFrame;            
            // This lookup returns the keyframe at or before timeElapsed and the next one after it.
            // Both are the same frame before the first keyframe or after the last one.
            GetKeyframesAtTimeElapsed(timeElapsed, out thisKeyFrame, out nextKeyFrame);
            KFDateTime thisframe = (KFDateTime)thisKeyFrame;
            KFDateTime nextframe = (KFDateTime)nextKeyFrame;

            // Normalised mu value gives the mix ratio between the keyframes so we know
            // where beteween the frames the date should be.
            double mu = GetMu(timeElapsed, thisframe, nextframe);

            // Dependent on the interpolation mode we have different calculations for 
            // how the time is arrived at.
            KeyFrame.InterpolationStyle mode = thisframe.interpolationStyle;

            // Special flag to identify the same keyframe - override the interp style as step
            if( thisframe == nextframe )
                mode = KeyFrame.InterpolationStyle.Step;

            // The curve is chosen by the earlier keyframe, so each frame's style governs the
            // interval that follows it.
            switch( mode )
            {
                // Ease means that we apply a cosine response to the mu value
                case KeyFrame.InterpolationStyle.Ease:
                    // Smoothstep 3mu² - 2mu³ keeps the ends at 0 and 1 with zero slope. mu 0.5
                    // stays 0.5, and mu 0.25 becomes 0.15625.
                    mu = ( mu ) * ( mu ) * ( 3 - 2 * ( mu ) );
                    goto case KeyFrame.InterpolationStyle.Linear;  // C# fall through to lienar
                
                // Linear interpolation is a weighted average of the datetimes of the two frames
                case KeyFrame.InterpolationStyle.Linear:
                    mdDateTime = MathHelper.Lerp(thisframe.dateTime, nextframe.dateTime, mu);
                    break;
                
                // Basis spline and polynomial methods for interpolation
                case KeyFrame.InterpolationStyle.Bezier:
                    Bezier2 bezier = null;
                    
                    // We reuse the system set up for time intervals in making bezier curves by passing it the 
                    // keyframe times and their date times.
                    // Giving us a readily usable curve
                    bezier = createBezier2D(thisframe);

                    // If the bezier did not return null we can use it's calcualted path to determine the datetime.
                    if( bezier != null )
                    {
                        // The curve is evaluated at mu, and only its y (date) part is used. The
                        // time part on x is not solved against timeElapsed.
                        Vector2Double result = bezier.EvaluateFromMu( (float)mu);                    
                        mdDateTime = result.y;
                    }
                    // When no curve can be built (the last keyframe), mdDateTime keeps its
                    // previous value.
                    break;
 
                // Step or Catmull = snap to first frame if not on the final frame interval
                // Technically Catmullis an adaptive subdivision vs fixed length default for beziers
                case KeyFrame.InterpolationStyle.Step:
                case KeyFrame.InterpolationStyle.Catmull:
                    // Catmull is handled as a step here, so the date only jumps to the next frame
                    // once mu reaches 1.
                    mdDateTime = ( mu >= 1.0 ) ? nextframe.dateTime : thisframe.dateTime;
                    break;
            }
            
            return mdDateTime;
        }

        /// <summary>
        /// Builds a curve through the previous, this, next and following keyframes as (time, date)
        /// points. Missing neighbours at the ends are replaced by duplicates of the end points.
        /// </summary>
        private Bezier2 createBezier2D(KFDateTime thisKeyFrame)
        {
            // Get the index of this keyframe
            int a = GetIndexOfKeyFrame(thisKeyFrame);

            // If we are at the final keyframe then there is no more bezier to make
            if( a >= maKeyFrameList.Count - 1)
                return null;

            // Constants
            const int kFourControlPoints = 4;

            // Get the next frame along
            KFDateTime nextKeyFrame = (KFDateTime)maKeyFrameList[ a + 1];

            // Create a array of Vector2's to be used as the control points for the bezier.
            Vector2Double[] bezierControlPoints = new Vector2Double[ kFourControlPoints ];
            
            // Third control point is the pos of the second keyframe in the interpolation
            bezierControlPoints[ 2 ] = new Vector2Double( nextKeyFrame.time, nextKeyFrame.dateTime);
            
            // First control point is the position of keyframe one or if this is the first keyframe the second frame
            bezierControlPoints[ 1 ] = new Vector2Double( thisKeyFrame.time, thisKeyFrame.dateTime);
            if( a > 0 )
            {
                KFDateTime firstKeyFrame = (KFDateTime)maKeyFrameList[ a - 1 ];
                bezierControlPoints[ 0 ] = new Vector2Double( firstKeyFrame.time, firstKeyFrame.dateTime);
            }                
            else
                bezierControlPoints[ 0 ] = bezierControlPoints[ 1 ];  
            
            // If there are more keyframes after the second in this interpolation use as fourth control point
            if( a < maKeyFrameList.Count - 2 )
            {
                KFDateTime fourthKeyFrame = (KFDateTime)maKeyFrameList[ a + 2 ];
                bezierControlPoints[ 3 ] = new Vector2Double( fourthKeyFrame.time, fourthKeyFrame.dateTime);
            }
            else
                bezierControlPoints[ 3 ] = bezierControlPoints[ 2 ];
            
            // Use a handy class method to create the time bezier.
            // This essentially means a bezier for a timeline with the key difference being that the 
            // control points funciton different. For the physical path these are tangents. Here these
            // points all exist on the horizontal (y,x) or (time, date) axis.
            return CreateTimeBezier( bezierControlPoints );
        }


        public void RestoreDefaults()
        {
            mdDateTime = 0.0;
        }
    }


}
