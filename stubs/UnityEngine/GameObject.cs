// Stand-in for the Unity engine: GameObject, a named, activatable node holding components (its Transform first).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			EngineLoop.objects.Add(this);
			transform = (Transform)Attach(typeof(Transform));
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		internal bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		// Activating wakes the components that were added while the object was inactive.
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (activeInHierarchy)
				Wake(transform);
		}

		static void Wake(Transform t)
		{
			if (!t.gameObject.activeSelf)
				return;
			foreach (Component c in t.gameObject.components.ToArray())
				if (!c.awoken)
					EngineLoop.Awake(c);
			foreach (Transform child in t.children.ToArray())
				Wake(child);
		}

		public static GameObject Find(string name) => EngineLoop.objects.Find(g => g.name == name && g.activeInHierarchy);

		// Required components come first; Awake runs at once when the object is active.
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = Attach(type);
			if (activeInHierarchy)
				EngineLoop.Awake(c);
			return c;
		}

		Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			EngineLoop.components.Add(c);
			return c;
		}

		Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default;
		}

		// Depth first, this object included, among active objects only.
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy)
				return default;
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.children.Count; i++)
				found = transform.children[i].gameObject.GetComponentInChildren<T>();
			return found;
		}

		// Copies the object's tree, inactive until the caller activates it: locals of the transforms, fields of the other components.
		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject g = new GameObject(original.name) { activeSelf = false };
			g.transform.Link(parent);
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			g.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
			{
				if (c is Transform)
					continue;
				Component copy = g.Attach(c.GetType());
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(copy, f.GetValue(c) is Array a ? a.Clone() : f.GetValue(c));
			}
			foreach (Transform child in original.transform.children)
				Clone(child.gameObject, g.transform);
			g.activeSelf = original.activeSelf;
			return g;
		}
	}
}
