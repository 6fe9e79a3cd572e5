using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a rolling window of compass headings and compares their average with the reference
/// direction.
/// </summary>
public class OrientationManager : MonoBehaviour 
{
	// TUNING CONSTANTS
	private const float HEADING_DELTA_THRESHOLD = 30.0f;
	// queue length; the larger this is, the more compass data will be analyzed
	private const int HEADINGS_QUEUE_SIZE = 16; 
	/// <summary>
	/// Unused by the code shown here, as is HEADING_DELTA_THRESHOLD.
	/// </summary>
	private const int HEADINGS_OVER_THRESHOLD_DELAY = 32;

	private float mfCompassHeading = 0.0f;

	private float miTrackingCount = 0.0f;

    private GameObject mCameraRoot;

	private Queue<float> maHeadings = new Queue<float>(HEADINGS_QUEUE_SIZE);

	private float mfRotationDeltaCache = 0.0f;

	private int miHeadingsOverThresholdCount = 0;

	void Start()
	{
		mCameraRoot = GameObject.Find("OVRCameraRig");
	}

	void Update () 
	{
		if ( LocationManager.LocationFound )
		{
			float compassHeading = -1.0f;
			
			compassHeading = Input.compass.trueHeading;
			
			// add the heading to the queue, and take one off if the queue is full
			bool removedHeading = maHeadings.Count == HEADINGS_QUEUE_SIZE;
			// The queue is capped at HEADINGS_QUEUE_SIZE; the average is only taken once it is
			// full.
			if ( removedHeading )
				maHeadings.Dequeue();

			maHeadings.Enqueue( compassHeading );

			if ( removedHeading )
			{
				float headingTotal = 0.0f;
				float headingAverage = 0.0f;
				float delta = 0.0f;
                float referenceDirection = 0.0f;


			    foreach ( float heading in maHeadings )
				{
					headingTotal += heading;
				}

				// A plain arithmetic mean; it does not handle wrap at 0/360, e.g. headings of 350
				// and 10 average to 180.
				headingAverage = headingTotal / HEADINGS_QUEUE_SIZE;

				float compassAngle = referenceDirection + mfRotationDeltaCache;
				// DeltaAngle gives the signed shortest difference in -180..180, but delta is not
				// used after this.
				delta = Mathf.DeltaAngle( compassAngle, headingAverage );
			}
		}
	}
	
    void DebugTrackingAcquired()
    {
    }
}
