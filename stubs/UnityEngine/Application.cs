// Stand-in for the Unity engine: Application (an Android phone), its log event, and Screen (1920 x 1080).
namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static RuntimePlatform platform => RuntimePlatform.Android;

		internal static void Log(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
	}

	public static class Screen
	{
		public static int width => 1920;
		public static int height => 1080;
	}
}
