/*
 * Moves its GameObject along the FlightPath held by the iTweenPath component on DefaultFlightPlan.
 * Each Update advances a distance by speed times frame time. The speed comes either from Speed or
 * from path length divided by Duration. Once the distance passes the path length, the object is
 * left at the end and movement stops.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class FlightPlan : MonoBehaviour 
{
    public GameObject   DefaultFlightPlan;
    
    public Vector3[]    getFlightPath
    {
        get
        {
            iTweenPath   ipath = DefaultFlightPlan.GetComponent<iTweenPath>();
            return ipath.PathArray;
        }
    }

    public iTweenPath   getITweenPath
    {
        get
        {
            return DefaultFlightPlan.GetComponent<iTweenPath>();
        }
    }

    public bool isClosed
    {
        get
        {
            iTweenPath   ipath = DefaultFlightPlan.GetComponent<iTweenPath>();
            return ipath.isClosed;
        }
    }

    public float            InitialPosition;
    public float            Speed;
    public bool             UseSpeed = true;
    public float            Duration = 1.0f;

	private float	    	mfSpeed;
	private float	    	mfDistanceAlongPath;

    private FlightPath getFlightPathObject()
    {
        iTweenPath ipath = DefaultFlightPlan.GetComponent<iTweenPath>();
        return ipath.FlightPath;
    }

    private bool placeOnPath( float distance )
    {
        FlightPath lastPath = getFlightPathObject();
        // Uses mfDistanceAlongPath rather than the argument, clamped so the path lookup stays in
        // range. The return value reports whether the unclamped distance was still on the path.
        lastPath.PlaceOnPath( gameObject, Math.Min( mfDistanceAlongPath, lastPath.length ) );

        return (mfDistanceAlongPath <= lastPath.length);
    }

    public void Start () 
    {
        if (UseSpeed)
        {
            mfSpeed = Speed;
        }
        else
        {
            FlightPath lastPath = getFlightPathObject();
            // Example: a path 100 units long with Duration 4 gives a speed of 25 per second.
            mfSpeed = lastPath.length / Duration;
            Debug.Log("Setting speed to " + lastPath.length + " / " + Duration + " = " + mfSpeed);
        }
        mfDistanceAlongPath = InitialPosition;
    }

    public void Update()
    {
        // A speed of zero or less means nothing is placed, not even at InitialPosition.
        if ( mfSpeed > 0 )
        {
            bool result = placeOnPath( mfDistanceAlongPath );
            if ( !result )
            {
                // The overshooting frame has already placed the object at the path end. Pinning
                // the distance and zeroing the speed makes every later Update do nothing.
                mfDistanceAlongPath = getFlightPathObject().length;
                mfSpeed = 0;
            }
            else
            {
                mfDistanceAlongPath += (mfSpeed * Time.deltaTime );
            }
        }
    }
}
