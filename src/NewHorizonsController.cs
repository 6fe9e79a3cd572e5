using UnityEngine;

/// <summary>
/// Spins the model about its local Y axis at a fixed rate.
/// </summary>
public class NewHorizonsController : MonoBehaviour {

    private float lfRotationSpeed = 0.1f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // 0.1 turns per second: 36 degrees per second, a full turn every 10 seconds.
        float distanceMoved = Time.deltaTime * lfRotationSpeed * 360.0f;
        transform.Rotate(0.0f, distanceMoved, 0.0f);
    }
}
