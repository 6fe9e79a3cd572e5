// Stand-in for the Unity engine: Time, game time advanced by the host's step in EngineLoop.RunFrame.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		public static float time => (float)now;
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}
}
