/*
 * Builds a piecewise cubic Hermite curve through a list of control points. The constructor creates
 * one Waypoint per segment and hands each a window of four consecutive points plus the length
 * accumulated so far. It then sums the segment lengths into the path total. A lookup by distance
 * scans for the waypoint whose accumulated range holds the distance and delegates to it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FlightPath
{
    public const int DEFAULT_WAYPOINT_STEPS = 200;
    private float  mfLength;
    private List<Waypoint>  maWayPoints;
    private bool    mbIsLoop;

    public FlightPath( Vector3[] vectors, bool isLoop, int steps ) 
    {
        if ( isLoop )
        {
            DebugUtils.Assert( ( vectors.Length > 2 ), "Closed Flightpath creation error. 2 waypoints looping is impossible." );
        }
        else
        {
            DebugUtils.Assert( ( vectors.Length > 3 ), "Open Flightpath creation error. Must construct with at least 4 vectors." );
        }

        Vector3[] vHermite = new Vector3[4];

        // Open paths use the first and last points only to shape the curve, so n points give n-3
        // segments; for example, 6 points give 3 waypoints. Closed paths get one segment per
        // point.
        int wp = ( !isLoop ) ? (vectors.Length - 3) : vectors.Length;
        maWayPoints = new List<Waypoint>(wp);

        for ( int i = 0; i < wp; ++i )
        {
            maWayPoints.Add(new Waypoint(vectors[i]));
        }

        Vector3[]   arr = null;
        if( isLoop )
        {
            // Closed paths are padded with the last point in front and the first two points at the
            // end, so the segment windows wrap around. Example with points A,B,C: arr becomes
            // C,A,B,C,A,B, which yields segments A-B, B-C and C-A.
            arr = new Vector3[vectors.Length+3];
            vectors.CopyTo( arr, 1 );
            arr[0] = vectors[ vectors.Length - 1 ];
            arr[arr.Length-2] = vectors[0];
            arr[arr.Length-1] = vectors[1];
        }
        else
        {
            arr = new Vector3[vectors.Length];
            vectors.CopyTo( arr, 0 );
        }
        int wayPointIterator = 0;

        for ( int i = 1; i < arr.Length - 2; i++, wayPointIterator++ )
        {
            Waypoint waypoint = maWayPoints[wayPointIterator];

            vHermite[0] = arr[i - 1];
            vHermite[1] = arr[i];
            vHermite[2] = arr[i + 1];
            vHermite[3] = arr[i + 2];

            // mfLength is passed before it is increased, so each waypoint's range begins exactly
            // where the previous one ended.
            waypoint.ComputeHermitePath( vHermite, steps, mfLength );

            mfLength += waypoint.length;
        }
    }

    public void GetPositionAndDirectionAtDistance( float distance, out Vector3 position, out Vector3 direction )
    {
        DebugUtils.Assert(distance >= 0.0f && distance <= mfLength, "Error: Distance out of range on spline.");

        int index = 0;
        Waypoint waypoint = null;

        // Linear scan in segment order. It relies on the distance lying inside some waypoint's
        // range, which the assert above checks.
        while (waypoint == null)
        {
            if (maWayPoints[index].lengthRangeAccumulated.IsInside(distance))
            {
                waypoint = maWayPoints[index];
            }
            ++index;
        }

        waypoint.GetPositionAndDirectionAtDistance(distance, out position, out direction);
    }

    public void PlaceOnPath( GameObject gameObject, float distance )
    {
        Vector3   origin;
        Vector3   direction;

        GetPositionAndDirectionAtDistance( distance, out origin, out direction );

        gameObject.transform.position = origin;
    }

    public float    length
    {
        get{ return mfLength; }
    }
}
