using UnityEngine;

/// <summary>
/// Turns the object about Y once per OrbitalPeriodDays, at a time scale set by lfTimeFactor.
/// </summary>
public class OrbitController : MonoBehaviour 
{
    public float OrbitalPeriodDays;

	private float lfTimeFactor = 0.05f;


    // Use this for initialization
    void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // One orbital day lasts 20 real seconds, e.g. a 365-day period turns about 0.049 degrees
        // per second. A period of zero gives an infinite step.
        float distanceMoved = Time.deltaTime * lfTimeFactor * (360.0f / OrbitalPeriodDays);

        transform.Rotate(0.0f, distanceMoved, 0.0f);
	}
	
}
