/*
 * Keyframe that adds a date-time value, held as a double, to the base keyframe fields. The text
 * constructor reads the base fields and then this one double, and GetDataAsString writes it last
 * with 15 decimals in the invariant culture.
 */
using System;
using System.Globalization;

namespace SCKeyFrameSystem
{
    public class KFDateTime : KeyFrame
    {
        double mdDateTime;

        public KFDateTime(InterpolationStyle interpolation,
                   PointType pointType,
                   double              time,
                   double              dateTime):
        base(Type.DateTime, interpolation, pointType, time )
        {
            mdDateTime = dateTime;
        }

        public KFDateTime( DataString data ) : base(data)
        {
            mdDateTime = data.GetDouble();
        }

        public double dateTime
        {
            get { return mdDateTime; }
        }

        public override string GetDataAsString()
        {
            return string.Format (CultureInfo.InvariantCulture, "{0},{1:F15}", base.GetDataAsString(), mdDateTime);
        }
    }
}
