// Stand-in for the Unity engine: ParticleSystem, which takes particles and keeps none (nothing is simulated or drawn).
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public float size;
			public Color color;
		}

		public void SetParticles(Particle[] particles, int size)
		{
		}
	}
}
