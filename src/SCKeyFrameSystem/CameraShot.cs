/*
 * Holds one shot of the keyframe system: its index, position keyframes and other keyframes in
 * separate lists, and the in and out transition settings. Adding a non-position keyframe
 * recomputes the shot duration from the latest keyframe time, adjusted by the transition offsets.
 * Export writes every keyframe's text and then a metadata line. SetMetaData reads the transition
 * fields back from a DataString, and shots sort by index.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace SCKeyFrameSystem
{
    public class CameraShot : IComparable<CameraShot>
    {
        public enum TransitionType
        {
            Cut,
            XFade,
            FadeToBlack,
            FadeToWhite
        }

        private TransitionType meTransitionInType;
        private TransitionType meTransitionOutType;
        private float mfTransitionInTime;
        private float mfTransitionOutTime;
        private float mfTransitionInTimeStart = 0; // ms
        private float mfTransitionOutTimeStartFromEnd = 0; // ms

        private List<KeyFrame> maKeyFrameList;
        private List<KeyFrame> maPositionKeyFrameList;

        private int miShotIndex;
        /// <summary>
        /// Derived only by RefreshShotDuration; it stays 0 until a non-position keyframe is added.
        /// </summary>
        private double mdShotDuration; // ms

        public CameraShot(int index)
        {
            miShotIndex = index;
            mdShotDuration = 0;
            maKeyFrameList = new List<KeyFrame>();
            maPositionKeyFrameList = new List<KeyFrame>();

            meTransitionInType = TransitionType.Cut;
            meTransitionOutType = TransitionType.Cut;

            // Transitions default to Cut. RefreshShotDuration adds mfTransitionOutTime only for
            // the fade-out types, so this default time does not change the duration of a Cut shot.
            mfTransitionInTime = 2.0f;
            mfTransitionOutTime = 2.0f;

            mfTransitionInTimeStart = 0; // ms
            mfTransitionOutTimeStartFromEnd = 0; // ms
        }

        public TransitionType transitionInType
        {
            get { return meTransitionInType; }
        }
        public TransitionType transitionOutType
        {
            get { return meTransitionOutType; }
        }
        public float transitionInTime
        {
            get { return mfTransitionInTime; }
        }
        public float transitionOutTime
        {
            get { return mfTransitionOutTime; }
        }

        public void AddKeyFrame(KeyFrame keyFrame)
        {
            // Position keyframes go to their own list and leave the duration unchanged. Only other
            // keyframe types trigger a refresh.
            if (keyFrame.type == KeyFrame.Type.Position)
            {
                maPositionKeyFrameList.Insert(keyFrame);
            }
            else
            {
                maKeyFrameList.Insert(keyFrame);
                RefreshShotDuration();
            }
        }

        public void RefreshShotDuration()
        {
            mdShotDuration = 0;
            // The duration is the largest keyframe time, not a sum. An empty list gives 0 before
            // the offsets are subtracted.
            for (int i = 0, iLen = maKeyFrameList.Count; i < iLen; i++)
            {
                KeyFrame keyFrame = maKeyFrameList[i];
                if (keyFrame.time > mdShotDuration)
                {
                    mdShotDuration = keyFrame.time;
                }
            }
            // Take into account the start (synch) and end of transitions
            mdShotDuration -= mfTransitionInTimeStart + mfTransitionOutTimeStartFromEnd;
            // Transition out is on top of shot duration?
            if (meTransitionOutType == TransitionType.FadeToBlack || meTransitionOutType == TransitionType.FadeToWhite)
            {
                // Example: largest time 5000, in start 200, out offset 300, FadeToBlack out with
                // time 2.0 gives 5000 - 500 + 2 = 4502.
                mdShotDuration += mfTransitionOutTime;
            }
        }

        //Resets the camera shot index and updates the keyframes it owns. Passing in -1 invalidates the camera shot (for deletion)
        private void SetShotIndex(int index)
        {
            miShotIndex = index;

            // Each keyframe stores its own shotIndex, so both lists must be rewritten. Changing
            // miShotIndex alone would leave the keyframes tagged with the old index.
            for (int i = 0; i < maPositionKeyFrameList.Count; i++)
            {
                KeyFrame keyFrame = maPositionKeyFrameList[i];
                keyFrame.shotIndex = miShotIndex;
            }
            for (int i = 0; i < maKeyFrameList.Count; i++)
            {
                KeyFrame keyFrame = maKeyFrameList[i];
                keyFrame.shotIndex = miShotIndex;
            }
        }

        public List<KeyFrame> keyframeList
        {
            get { return maKeyFrameList; }
        }

        public List<KeyFrame> positionKeyframeList
        {
            get { return maPositionKeyFrameList; }
        }

        public int shotIndex
        {
            get { return miShotIndex; }
        }

        public double shotDuration
        {
            get { return mdShotDuration; }
        }

        public float transitionInTimeStart
        {
            get { return mfTransitionInTimeStart; }
        }

        public int keyFrameCount
        {
            get { return maKeyFrameList.Count + maPositionKeyFrameList.Count; }
        }

        #region Import/Export Functions
        public string GetDataAsString()
        {
            StringBuilder builder = new StringBuilder(1024);
            foreach (KeyFrame keyFrame in maPositionKeyFrameList)
            {
                builder.AppendFormat("\n{0}", keyFrame.GetDataAsString());
            }
            foreach (KeyFrame keyFrame in maKeyFrameList)
            {
                builder.AppendFormat("\n{0}", keyFrame.GetDataAsString());
            }
            // The metadata line begins with a literal 7. It is followed by the shot index, in
            // type, in time, in start, out type, out time and out offset. Floats are written with
            // the invariant culture and 15 decimals, so they read back the same in any locale.
            // Each entry is preceded by a newline, so the text starts with one.
            builder.AppendFormat(CultureInfo.InvariantCulture, "\n{0},{1},{2},{3:F15},{4:F15},{5},{6:F15},{7:F15}", 7,
                miShotIndex, (int)meTransitionInType, mfTransitionInTime, mfTransitionInTimeStart, (int)meTransitionOutType, mfTransitionOutTime,
                mfTransitionOutTimeStartFromEnd);
            return builder.ToString();
        }
        public void SetMetaData(DataString data)
        {
            // Reading starts at field 2, which skips the leading 7 and the shot index and follows
            // the export order. The duration is not recomputed here, so the new transition values
            // affect it only on the next RefreshShotDuration.
            data.SetIndex(2);
            meTransitionInType = (TransitionType)data.GetInt();
            mfTransitionInTime = data.GetFloat();
            mfTransitionInTimeStart = data.GetFloat();
            meTransitionOutType = (TransitionType)data.GetInt();
            mfTransitionOutTime = data.GetFloat();
            mfTransitionOutTimeStartFromEnd = data.GetFloat();
        }
        #endregion // end import/export functions   
     
        /// <summary>
        /// Ordering uses the shot index alone. A null argument returns 1, so null sorts before any
        /// shot.
        /// </summary>
        public int CompareTo(CameraShot otherCameraShot)
        {
            if (otherCameraShot == null)
            {
                return 1;
            }
            else
            {
                return miShotIndex.CompareTo(otherCameraShot.miShotIndex);
            }
        }
    }
}
