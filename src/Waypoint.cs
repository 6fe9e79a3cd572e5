/*
 * One segment of a FlightPath between two control points. ComputeHermitePath samples the cubic
 * Hermite curve at a fixed number of steps and accumulates arc length as it goes. It then
 * normalizes those lengths and resamples the segment into 21 points at equal fractions of its
 * length. GetPositionAndDirectionAtDistance maps a path distance into this segment's accumulated
 * range and interpolates between those evenly spaced points. As a result, equal steps of distance
 * give nearly equal steps of travel.
 */
using UnityEngine;
using System;

public class Waypoint
{
    /// <summary>
    /// The segment is divided into 20 chords of equal length, stored as 21 endpoints in chordPos.
    /// </summary>
    private const int kiWaypointChords = 20;
    private Vector3 mvPosition;
    private Vector3[] storedPos;
    private float[] storedLengths;
    private Vector3[] chordPos;
    private float mfLength;
    private Range mLengthRangeAccumulated;
    private int miSteps;
    private FlightPath mFlightPath;
    private Vector3 mvDirectionEnd;
    private bool mbLastInChain;

    public Waypoint(Vector3 position)
    {
        mvPosition = position;
    }

    public Vector3 position
    {
        get { return mvPosition; }
    }

    public FlightPath flightPath
    {
        get { return mFlightPath; }

        set { mFlightPath = value; }
    }

    public int steps
    {
        get { return miSteps; }
    }

    public float length
    {
        get { return mfLength; }
    }

    public Range lengthRangeAccumulated
    {
        get { return mLengthRangeAccumulated; }
    }

    public void ComputeHermitePath( Vector3[] vecInt, int steps, float lengthAccumulated )
    {
        storedPos = new Vector3[steps];
        storedLengths = new float[steps];
        chordPos = new Vector3[kiWaypointChords + 1];

        // Compute and store world positions
        int iCounter = 0;
        Vector3 lastPos = vecInt[1];
        float   lengthToClosest = 0;
        for (int i = 0; i < steps; ++i)
        {
            // p runs from 0 to (steps-1)/steps, so sampling stops one step short of p = 1. With
            // 200 steps, the last sample is at p = 0.995.
            float p = iCounter++ / (float)steps;

            // Each tangent is half the difference of the points on either side, so vecInt[0] and
            // vecInt[3] shape the curve without lying on this segment.
            storedPos[i].x = MathHelper.HermiteInterpolatef(0.5f * (vecInt[2].x - vecInt[0].x), vecInt[1].x, vecInt[2].x, 0.5f * (vecInt[3].x - vecInt[1].x), p);
            storedPos[i].y = MathHelper.HermiteInterpolatef(0.5f * (vecInt[2].y - vecInt[0].y), vecInt[1].y, vecInt[2].y, 0.5f * (vecInt[3].y - vecInt[1].y), p);
            storedPos[i].z = MathHelper.HermiteInterpolatef(0.5f * (vecInt[2].z - vecInt[0].z), vecInt[1].z, vecInt[2].z, 0.5f * (vecInt[3].z - vecInt[1].z), p);

            // Calculate length as we go
            Vector3 totDist = storedPos[i] - lastPos;
            // storedLengths holds the running arc length up to each sample, measured from
            // vecInt[1].
            storedLengths[i] = lengthToClosest + totDist.magnitude;
            lengthToClosest = storedLengths[i];
            lastPos = storedPos[i];
        }

        // Needs at least two steps. This direction is used once a lookup reaches the end of the
        // last chord.
        mvDirectionEnd = storedPos[steps-1] - storedPos[steps-2];
        mfLength = storedLengths[steps - 1];
        DebugUtils.Assert((length > Mathf.Epsilon), "Flightpath creation error. Waypoint length below tolerance distance.");

        // Places the segment within the whole path. Example: earlier segments totalling 30 and
        // this length of 12 give a range of 30 to 42.
        mLengthRangeAccumulated = new Range(lengthAccumulated, lengthAccumulated + mfLength);

        // store the number of steps in the waypoint so we can get at it later
        miSteps = steps;

        // Normalize lengths so that we can divide evenly when getting points along path
        for (int i = 0; i < steps; ++i)
        {
            // Afterwards storedLengths holds fractions of the segment length that rise to 1 at the
            // last sample. mfLength keeps the absolute length.
            storedLengths[i] /= mfLength;
        }

        // Fit waypoint length to chords
        float pCount = 0;
        int code = 0;
        // 0.05 equals 1 / kiWaypointChords, so pCount steps through 0, 0.05, up to about 1. The
        // tolerance test below lets the final, float-accumulated value still match the last
        // sample.
        float chordLength = .05f; // 20 chords
        for (int i = 0; i <= kiWaypointChords; ++i)
        {
            bool fits = false;
            do
            {
                float tLength = storedLengths[code];
                float tLength1 = storedLengths[code + 1];
                // A chord point lies in the sample interval whose fractions bracket pCount.
                // InverseLerp gives its place between the two samples; for example, fractions 0.04
                // and 0.06 with pCount 0.05 give halfway.
                if ((pCount >= tLength && pCount <= tLength1) || MathHelper.IsWithinTolerancef(tLength1, pCount))
                {
                    // Compute the chord position by interpolating between the positions
                    chordPos[i] = Vector3.Lerp(storedPos[code], storedPos[code + 1], Mathf.InverseLerp(tLength, tLength1, pCount));
                    fits = true;
                }
                else
                {
                    // code is not reset between chords, because fractions only increase and the
                    // search can carry on in the interval where the last chord fitted.
                    ++code;
                }
            } while (!fits && code < steps);
            pCount += chordLength;
        }
    }

    public void GetPositionAndDirectionAtDistance( float distance, out Vector3 position, out Vector3 direction )
    {
        // Example: range 30 to 42 with distance 36 gives a factor of 0.5, which is chord 10 with
        // posAlongChord 0.
        float lengthFactor = MathHelper.Remapf(distance, mLengthRangeAccumulated.start, mLengthRangeAccumulated.end, 0, 1);
        int chord = (int)Mathf.Floor(lengthFactor * kiWaypointChords);
        float posAlongChord = (lengthFactor * kiWaypointChords) - chord;

        // A factor of 1 or more, such as the segment's exact end, takes the else branch. That
        // branch returns the last chord point and the stored end direction instead of reading
        // chordPos at index 21.
        if (chord < kiWaypointChords)
        {
            position = Vector3.Lerp(chordPos[chord], chordPos[chord + 1], posAlongChord);
            direction = chordPos[chord + 1] - chordPos[chord];
        }
        else
        {
            position = chordPos[kiWaypointChords];
            direction = mvDirectionEnd;
        }
    }
}
