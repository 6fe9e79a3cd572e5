using UnityEngine;

public class CameraMover : MonoBehaviour {

    private Vector3 mvPosition;

    public float moveSpeed = 0.001f;

	// Use this for initialization
	void Start () 
    {
        mvPosition = this.transform.position;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Drifts along world X by moveSpeed each frame, so the speed depends on the frame rate.
        mvPosition += new Vector3(moveSpeed, 0, 0);
        this.transform.position = mvPosition;
	}
}
