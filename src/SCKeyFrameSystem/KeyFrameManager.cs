/*
 * Base for the per-property managers. It holds the keyframes of one shot, finds the pair of
 * keyframes around a time, turns that time into a mix ratio, and builds a cubic timing curve
 * through keyframe values. Subclasses call GetKeyframesAtTimeElapsed, then GetMu, then
 * interpolate, and use CreateTimeBezier for the Bezier style.
 */
using System;
using System.Collections.Generic;

namespace SCKeyFrameSystem
{
    public class KeyFrameManager
    {
        protected List<KeyFrame> maKeyFrameList;
        /// <summary>
        /// Three four-point curves built once and refilled on every CreateTimeBezier call. A curve
        /// returned from that call is therefore only valid until the next call on the same manager.
        /// </summary>
        private Bezier2 bezier0;
        private Bezier2 bezier1;
        private Bezier2 bezier2;
        
        public KeyFrameManager()
        {
            maKeyFrameList = new List<KeyFrame>();
            bezier0 = new Bezier2(4);
            bezier1 = new Bezier2(4);
            bezier2 = new Bezier2(4);
        }
        
        public void Clear()
        {
            maKeyFrameList.Clear();
        } 
        
        /// <summary>
        /// Adds the key frame.
        /// </summary>
        /// <param name="keyFrame">Key frame.</param>
        public void AddKeyFrame(KeyFrame keyFrame)
        {
            maKeyFrameList.Insert(keyFrame);
        }
        
        public int GetIndexOfKeyFrame(KeyFrame keyFrame)
        {
            return maKeyFrameList.IndexOf(keyFrame);
        }
        
        public KeyFrame	GetKeyFrameAtIndex(int index)
        {
            return maKeyFrameList[index];
        }
        
        public int KeyFrameCount
        {
            get { return maKeyFrameList.Count; }
        }
        
        /// <summary>
        /// The scan expects keyframes in ascending time order. With times 0, 2 and 5, time 3
        /// returns 1 with frames 1 and 2. A time before the first frame returns -1 with both outs
        /// set to frame 0. Time 6 runs off the end and returns 2 with both outs set to the last
        /// frame. An empty list returns 0 with null outs.
        /// </summary>
        public int GetKeyframesAtTimeElapsed( double timeElapsed, out KeyFrame thisKeyFrame, out KeyFrame nextKeyFrame)
        {
            thisKeyFrame = null;
            nextKeyFrame = null;

            if(maKeyFrameList.Count == 0)
                return 0;
            
            int i;
            for (i = 0; i < maKeyFrameList.Count; i++)
            {
                nextKeyFrame = GetKeyFrameAtIndex( i );
                
                if(nextKeyFrame.time > timeElapsed)
                {
                    if( i == 0)
                        thisKeyFrame = nextKeyFrame;
                    break;                        
                }
                
                thisKeyFrame = nextKeyFrame;
            }

            return i-1;
        }

        /// <summary>
        /// The ratio is not clamped: with frames at 2 and 5, time 3 gives 1/3 and time 6 gives 4/3.
        /// The same frame passed twice gives 0.
        /// </summary>
        protected double GetMu(double elapsedTime, KeyFrame thisKeyFrame, KeyFrame nextKeyFrame)
        {
            double mu = 0.0;
            if(thisKeyFrame != nextKeyFrame)
            {
                double thisKeyFrameTime = thisKeyFrame.time;
                double nxtKeyFrameTime = nextKeyFrame.time;
                mu = (elapsedTime - thisKeyFrameTime) / ( nxtKeyFrameTime - thisKeyFrameTime);
            }
            return mu;            
        }
        
        public int GetKeyFrameCount()
        {
            return maKeyFrameList.Count;
        }

        /// <summary>
        /// Needs at least four points. Each of the three segments starts as a straight cubic from
        /// one point to the next, with its inner control points at the thirds. Each rectangle spans
        /// from 60% along one interval to 40% along the next, with its y origin at the lower end so
        /// the height is never negative; for times 0, 1, 2 and 3, the first rectangle spans x from
        /// 0.6 to 1.4. The returned curve is the middle segment, from points[1] to points[2].
        /// </summary>
        public Bezier2 CreateTimeBezier( Vector2Double[] points ) 
        {
            bezier0.ClearAllControlPoints();
            bezier1.ClearAllControlPoints();
            bezier2.ClearAllControlPoints();
            
            bezier0.AddControlPoint( points[0] );
            bezier0.AddControlPoint( Vector2Double.Lerp( points[0], points[1], 0.3333333333333333));
            bezier0.AddControlPoint( Vector2Double.Lerp( points[0], points[1], 0.6666666666666666));
            bezier0.AddControlPoint( points[1] );
		
            bezier1.AddControlPoint( points[1] );
            bezier1.AddControlPoint( Vector2Double.Lerp( points[1], points[2], 0.3333333333333333));
            bezier1.AddControlPoint( Vector2Double.Lerp( points[1], points[2], 0.6666666666666666));
            bezier1.AddControlPoint( points[2] );

            bezier2.AddControlPoint( points[2] );
            bezier2.AddControlPoint( Vector2Double.Lerp( points[2], points[3], 0.3333333333333333));
            bezier2.AddControlPoint( Vector2Double.Lerp( points[2], points[3], 0.6666666666666666));
            bezier2.AddControlPoint( points[3] );

            // Let's create the two RectDouble passesd into ColinateBeziers ourseves...
            Vector2Double P1  = Vector2Double.Lerp( points[0], points[1], 0.6);
            Vector2Double P2  = Vector2Double.Lerp( points[1], points[2], 0.4);
            Vector2Double P2a = Vector2Double.Lerp( points[1], points[2], 0.6);
            Vector2Double P3  = Vector2Double.Lerp( points[2], points[3], 0.4);

            RectDouble R1 ;         
            if( P2.y >= P1.y )
                R1 = new RectDouble( P1.x, P1.y, P2.x - P1.x, (P2.y - P1.y ));
            else
                R1 = new RectDouble( P1.x, P2.y, P2.x - P1.x, (P1.y - P2.y ));

            RectDouble R2;
            if( P3.y >= P2a.y )
                R2 = new RectDouble( P2a.x, P2a.y, P3.x - P2a.x, P3.y - P2a.y );
            else
                R2 = new RectDouble( P2a.x, P3.y, P3.x - P2a.x, P2a.y - P3.y);

            Bezier2.ColineateBeziers( ref bezier0, ref bezier1, R1, 0.5f, 0.5f, true );
            Bezier2.ColineateBeziers( ref bezier1, ref bezier2, R2, 0.5f, 0.5f, true );

            return bezier1;
        }
    }
}
