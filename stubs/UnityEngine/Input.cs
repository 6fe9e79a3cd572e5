// Stand-in for the Unity engine: Input (keys and mouse buttons fed by the host between frames, Android location service; axes and compass heading read 0).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> sHeld = new HashSet<KeyCode>(), sDown = new HashSet<KeyCode>(), sUp = new HashSet<KeyCode>(), sNextDown = new HashSet<KeyCode>(), sNextUp = new HashSet<KeyCode>();

		// No mouse moves and no axis is set up: the host feeds keys (mouse buttons are keys Mouse0 and on).
		public static Vector3 mousePosition => Vector3.zero;
		public static float GetAxis(string axisName) => 0f;
		public static bool GetKey(KeyCode key) => sHeld.Contains(key);
		// True during the first frame after the key went down (or up).
		public static bool GetKeyDown(KeyCode key) => sDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => sUp.Contains(key);
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
		public static Compass compass { get; private set; } = new Compass();
		public static bool compensateSensors { get; set; }
		public static LocationService location { get; } = new LocationService();

		// Host: input given between frames shows from the next frame.
		public static void SetKey(KeyCode key, bool down)
		{
			if (down ? sHeld.Add(key) : sHeld.Remove(key))
				(down ? sNextDown : sNextUp).Add(key);
		}

		internal static void NextFrame()
		{
			sDown.Clear();
			sDown.UnionWith(sNextDown);
			sNextDown.Clear();
			sUp.Clear();
			sUp.UnionWith(sNextUp);
			sNextUp.Clear();
		}

		internal static void Clear()
		{
			foreach (var set in new[] { sHeld, sDown, sUp, sNextDown, sNextUp })
				set.Clear();
			compass = new Compass();
			compensateSensors = false;
			LocationService.Clear();
		}
	}

	public sealed class Compass
	{
		public float trueHeading => 0f;
		public bool enabled { get; set; }
	}

	public enum LocationServiceStatus { Stopped, Running = 2, Failed }

	public struct LocationInfo
	{
		public float latitude { get; internal set; }
		public float longitude { get; internal set; }
	}

	// Runs once started only if the host gave a fix; otherwise it fails, as on a phone without location.
	public sealed class LocationService
	{
		static LocationInfo? sFix;
		static bool sStarted;

		public void Start() => sStarted = true;
		public LocationServiceStatus status => !sStarted ? LocationServiceStatus.Stopped : sFix.HasValue ? LocationServiceStatus.Running : LocationServiceStatus.Failed;
		public LocationInfo lastData => status == LocationServiceStatus.Running ? sFix.Value : default;

		// Host: the phone's position in degrees.
		public static void SetFix(float latitude, float longitude) => sFix = new LocationInfo { latitude = latitude, longitude = longitude };

		internal static void Clear()
		{
			sFix = null;
			sStarted = false;
		}
	}

	public enum KeyCode
	{
		Escape = 27, H = 104, P = 112, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, Mouse0 = 323, Mouse1,
		Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2
	}
}
