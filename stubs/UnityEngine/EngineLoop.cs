// Stand-in for the Unity engine: the player loop (messages, coroutines, deferred Destroy), run by the host one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		// Every live component, in the order it was added: the order of its messages.
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		const int AWAKE = 0, START = 1, UPDATE = 2, LATE_UPDATE = 3;
		static readonly string[] sMessageNames = { "Awake", "Start", "Update", "LateUpdate" };
		static readonly Dictionary<Type, MethodInfo[]> sMessages = new Dictionary<Type, MethodInfo[]>();

		// One frame: Start for the behaviours that have not had it, Update, coroutines, LateUpdate, then the objects destroyed during the frame go.
		public static void RunFrame(float deltaTime)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime;
			Time.now += deltaTime;
			Input.NextFrame();
			for (int i = 0; i < components.Count; i++)
			{
				Component c = components[i];
				if (!c.started && c.awoken && Runs(c))
				{
					c.started = true;
					Send(c, START);
				}
			}
			SendAll(UPDATE);
			for (int i = 0, n = sCoroutines.Count; i < n; i++)
			{
				Coroutine co = sCoroutines[i];
				if (!co.owner || !co.owner.gameObject.activeInHierarchy)
					co.done = true;
				else if (Time.frameCount > co.frame && Time.now >= co.until)
					Step(co);
			}
			sCoroutines.RemoveAll(co => co.done);
			SendAll(LATE_UPDATE);
			foreach (Object o in doomed)
				Kill(o);
			doomed.Clear();
			components.RemoveAll(c => c.destroyed);
			objects.RemoveAll(g => g.destroyed);
		}

		// Tests: a fresh, empty scene; every object is destroyed at once, time, input and preferences start over.
		public static void Reset()
		{
			foreach (GameObject g in objects)
				Mark(g);
			objects.Clear();
			components.Clear();
			doomed.Clear();
			sCoroutines.Clear();
			Time.now = 0;
			Time.deltaTime = 0f;
			Time.frameCount = 0;
			Input.Clear();
			PlayerPrefs.Clear();
		}

		static bool Runs(Component c) => (!(c is Behaviour b) || b.enabled) && c.gameObject.activeInHierarchy;

		static void SendAll(int message)
		{
			for (int i = 0, n = components.Count; i < n; i++)
				if (components[i].started && Runs(components[i]))
					Send(components[i], message);
		}

		internal static void Awake(Component c)
		{
			c.awoken = true;
			Send(c, AWAKE);
		}

		// Messages are found by name with no parameters, private ones of base classes too; what they return is ignored. An exception is logged and the frame goes on.
		static void Send(Component c, int message)
		{
			Type type = c.GetType();
			if (!sMessages.TryGetValue(type, out MethodInfo[] methods))
				sMessages[type] = methods = sMessageNames.Select(name => Find(type, name)).ToArray();
			try
			{
				methods[message]?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		static MethodInfo Find(Type type, string name)
		{
			for (Type t = type; t != typeof(Component); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m;
			}
			return null;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			Step(co);
			if (!co.done)
				sCoroutines.Add(co);
			return co;
		}

		// Runs to the next yield: null (or anything else, an AsyncOperation too) waits a frame, WaitForSeconds game time.
		static void Step(Coroutine co)
		{
			try
			{
				co.done = !co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				co.done = true;
			}
			co.frame = Time.frameCount;
			co.until = !co.done && co.routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
		}

		static void Kill(Object o)
		{
			if (o is GameObject g)
			{
				if (g.destroyed)
					return;
				g.transform.Link(null);
				Mark(g);
			}
			else
			{
				o.destroyed = true;
				if (o is Component c)
					c.gameObject.components.Remove(c);
			}
		}

		static void Mark(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components)
				c.destroyed = true;
			foreach (Transform t in g.transform.children)
				Mark(t.gameObject);
		}
	}
}
