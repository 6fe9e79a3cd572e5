// Stand-in for the Unity engine: Random.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random sRandom = new System.Random();

		public static float value => (float)sRandom.NextDouble();
		public static float Range(float min, float max) => min + (max - min) * value;
	}
}
