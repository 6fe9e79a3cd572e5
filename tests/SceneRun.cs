using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the host's scene afresh for a test and collects what is logged as an error. The project keeps
/// its state in statics, as a Unity player does for one run: they start over with the scene.
/// </summary>
public static class SceneRun
{
	// The app's own start-up message for the controls a Cardboard phone lacks (MobileInput.setInvalid).
	private const string kUnsupportedControl = "Attempting to create unsupported input response for this platform.";

	public static readonly List<string> errors = new List<string>();

	static SceneRun()
	{
		Application.logMessageReceived += (condition, stackTrace, type) => {
			if (type != LogType.Log && type != LogType.Warning && condition != kUnsupportedControl)
				errors.Add(condition + "\n" + stackTrace);
		};
	}

	/// <summary>An empty scene: the engine stand-in and the project's statics start over, no error logged.</summary>
	public static void Reset()
	{
		EngineLoop.Reset();
		// Some static initialisers ask the platform, which needs the headset SDK that VRManager makes at start.
		Cardboard.Create();
		Type[] types = Array.FindAll(typeof(StateManager).Assembly.GetTypes(), t => !t.IsGenericTypeDefinition && t != typeof(Cardboard));
		foreach (Type type in types)
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		// The runtime runs a static constructor once; calling its code again sets the fields afresh.
		foreach (Type type in types)
			if (type.TypeInitializer != null)
				unsafe { ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())(); }
		errors.Clear();
	}

	// setup runs after the reset, before the scene is built: a location fix (LocationService.SetFix), stored prefs (PlayerPrefs.SetInt).
	public static void Start(float seconds = 1f, Action setup = null)
	{
		Reset();
		setup?.Invoke();
		Scene.Build();
		Program.Wait(seconds);
	}

	// Starts at a fixed instant (the app's own time shift, set before the first frame, when the camera takes
	// its place beside Earth), so that the same bodies face the user on every run.
	public static void StartAtFixedTime(float seconds, Action setup = null)
	{
		Start(seconds, () => {
			setup?.Invoke();
			new GameObject("Fixed Clock").AddComponent<FixedClock>();
		});
	}

	private class FixedClock : MonoBehaviour
	{
		void Start()
		{
			TimeManager timeManager = FindObjectOfType<TimeManager>();
			timeManager.timeShiftTime = new DateTime(2026, 12, 14, 2, 30, 0, DateTimeKind.Utc);
			timeManager.useTimeShift = true;
		}
	}

	// Runs the flight to its end (at most 40 s).
	public static void Arrive()
	{
		for (float t = 0f; t < 40f && StateManager.state == StateManager.AppState.Flying; t += Program.kfFrameTime)
			Program.Wait(Program.kfFrameTime);
	}

	// From the Earth system up to the Sun's, then home to sky view, on the back key.
	public static void GoHome()
	{
		Program.Key(KeyCode.Escape);
		Arrive();
		Program.Key(KeyCode.Escape);
		Program.Wait(5f);
	}

	// Turns the head toward a world direction, pitched up by the given degrees; the head turns inside the camera rig.
	public static void Look(Vector3 direction, float pitchOffset = 0f)
	{
		Vector3 local = (Quaternion.Inverse(CameraWrapper.GetInstance().cameraRootTransform.rotation) * direction).normalized;
		Program.Look(Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg, Mathf.Asin(local.y) * Mathf.Rad2Deg + pitchOffset);
	}

	public static void LookAt(Vector3 position, float pitchOffset = 0f)
	{
		Look(position - CameraWrapper.GetInstance().position, pitchOffset);
	}

	// The stars' frame: (-x, z, -y) of the equatorial direction, as StarCell builds it.
	public static void LookAtRaDec(float ra, float dec)
	{
		Look(Vector3Extensions.SphericalToEuler(ra + 180f, 90f - dec));
	}
}
