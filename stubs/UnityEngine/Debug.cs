// Stand-in for the Unity engine: Debug logging to standard output, prefixed with the game time, and passed on to Application.logMessageReceived.
using System;
using System.Diagnostics;
using System.Globalization;

namespace UnityEngine
{
	public enum LogType { Error, Warning = 2, Log, Exception }

	public static class Debug
	{
		public static void Log(object message) => Write(LogType.Log, message?.ToString() ?? "Null", "");
		public static void LogWarning(object message) => Write(LogType.Warning, message?.ToString() ?? "Null", "");
		public static void LogError(object message) => Write(LogType.Error, message?.ToString() ?? "Null", new StackTrace(1, true).ToString());
		internal static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
		// Pauses the editor; a player goes on.
		public static void Break() { }

		static void Write(LogType type, string condition, string stackTrace)
		{
			string kind = type == LogType.Warning ? "Warning: " : type == LogType.Error ? "Error: " : "";
			Console.WriteLine("[" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "] " + kind + condition);
			if (stackTrace != "")
				Console.WriteLine(stackTrace.TrimEnd());
			Application.Log(condition, stackTrace, type);
		}
	}
}
