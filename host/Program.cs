// The start: runs scene LEVEL01_SCMain on the engine stand-in at a fixed 1/30 s and feeds the headset's input.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program
{
	public const float kfFrameTime = 1f / 30f;

	public static int Main(string[] args)
	{
		TextReader input = Console.In;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--location" && i + 1 < args.Length)
			{
				string[] latLon = args[++i].Split(',');
				LocationService.SetFix(parse(latLon[0]), parse(latLon[1]));
			}
			else if (args[i] == "--prefs" && i + 1 < args.Length)
				PlayerPrefs.UseFile(args[++i]);
			else
				input = new StreamReader(args[i]);
		}

		Scene.Build();
		// The headset is there before the first frame too (VRManager's Create then keeps it).
		Cardboard.Create();
		string line;
		while ((line = input.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			switch (words[0])
			{
				case "wait": Wait(parse(words[1])); break;
				case "look": Look(parse(words[1]), parse(words[2])); break;
				case "trigger": Trigger(); break;
				case "key":
					KeyCode key;
					if (Enum.TryParse(words[1], true, out key))
						Key(key);
					else
						Console.WriteLine("Unknown key (the app reads none such): " + words[1]);
					break;
				case "show": Console.Write(Show()); break;
				case "quit": return 0;
				default: Console.WriteLine("Unknown command: " + line); break;
			}
		}
		return 0;
	}

	private static float parse(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>Runs the given seconds of game time.</summary>
	public static void Wait(float seconds)
	{
		for (int i = 0, n = Mathf.Max(1, (int)Math.Round(seconds / kfFrameTime)); i < n; i++)
			EngineLoop.RunFrame(kfFrameTime);
	}

	/// <summary>Turns the headset: yaw degrees to the right, pitch degrees up.</summary>
	public static void Look(float yaw, float pitch)
	{
		Cardboard.SDK.HeadPose.Orientation = Quaternion.Euler(-pitch, yaw, 0f);
	}

	public static void Trigger()
	{
		Cardboard.SDK.PullTrigger();
		EngineLoop.RunFrame(kfFrameTime);
	}

	/// <summary>Presses a key for one frame and releases it.</summary>
	public static void Key(KeyCode key)
	{
		Input.SetKey(key, true);
		EngineLoop.RunFrame(kfFrameTime);
		Input.SetKey(key, false);
		EngineLoop.RunFrame(kfFrameTime);
	}

	/// <summary>What the screen shows: time, camera position and view, and every active text.</summary>
	public static string Show()
	{
		CameraWrapper cameraWrapper = CameraWrapper.GetInstance();
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "time {0:0.00}  state {1}  planet {2}  JD {3:0.0000}",
			Time.time, StateManager.state, StateManager.currentPlanet == null ? "-" : StateManager.currentPlanet.name, TimeManager.JulianDate));
		sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "camera {0} AU  view {1}  RA/Dec {2:0.0}/{3:0.0}  fov {4:0.0}",
			cameraWrapper.positionHeliocentric, cameraWrapper.ray.direction, cameraWrapper.raDec.x, cameraWrapper.raDec.y, cameraWrapper.verticalFOV));
		// The drawn overlays without text: sky dome, grid, compass, surface circle selector, VR menu.
		sb.AppendLine("shown: " + string.Join(", ", Array.FindAll(new[] { "Sky", "GridSphere", "Compass", "Circle Selector", "VR Menu" }, n => GameObject.Find(n) != null)));
		foreach (TextMesh textMesh in UnityEngine.Object.FindObjectsOfType<TextMesh>())
		{
			Vector3 viewport = cameraWrapper.WorldToViewportPoint(textMesh.transform.position);
			bool inView = viewport.z > 0f && viewport.x >= 0f && viewport.x <= 1f && viewport.y >= 0f && viewport.y <= 1f;
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  \"{0}\" at ({1:0.00}, {2:0.00}){3}", textMesh.text.Replace("\n", " | "), viewport.x, viewport.y, inView ? "" : " out of view"));
		}
		return sb.ToString();
	}
}
