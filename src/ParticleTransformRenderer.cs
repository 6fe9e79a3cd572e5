/*
 * Each frame places this object 0.35 units ahead of the camera wrapper's position along its ray
 * direction; for example, a camera at (0,1,0) looking along (0,0,1) gives (0,1,0.35).
 */
using UnityEngine;

public class ParticleTransformRenderer : MonoBehaviour 
{
	private const float PARTICLE_TRANSFORM_PUSHOUT = 0.35f;

	public CameraWrapper cameraWrapper;
	
	protected ParticleSystem mParticleSystem;
	protected ParticleSystem.Particle[] maParticles;
	protected Vector3 mvParticleOffset;

	// Use this for initialization
	protected void Start () 
	{
		mParticleSystem = GetComponent< ParticleSystem >();
	}
	
	// Update is called once per frame
	protected void Update () 
	{
		mvParticleOffset = cameraWrapper.position + cameraWrapper.ray.direction * PARTICLE_TRANSFORM_PUSHOUT;
		transform.localPosition = mvParticleOffset;
	}
}
