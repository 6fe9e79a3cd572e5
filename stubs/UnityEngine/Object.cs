// Stand-in for the Unity engine: UnityEngine.Object with Unity's null (a destroyed object equals null), Destroy, Instantiate and the object queries.
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string mName;

		// A component has its object's name.
		public string name
		{
			get => this is Component c ? c.gameObject.name : mName;
			set
			{
				if (this is Component c)
					c.gameObject.name = value;
				else
					mName = value;
			}
		}

		static bool Alive(Object o) => (object)o != null && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => (other == null || other is Object) && this == (Object)other;
		public override int GetHashCode() => base.GetHashCode();

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (Alive(obj))
				EngineLoop.doomed.Add(obj);
		}
		// There is one scene and it is never unloaded.
		public static void DontDestroyOnLoad(Object target) { }

		// A copy of a GameObject and its children with their components' fields, at the root; Awake runs on the copy.
		public static Object Instantiate(Object original)
		{
			GameObject g = GameObject.Clone((GameObject)original, null);
			g.name += "(Clone)";
			g.SetActive(g.activeSelf);
			return g;
		}

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		// Components of active objects, in the order they were added.
		public static T[] FindObjectsOfType<T>() where T : Object => EngineLoop.components.Where(c => c.gameObject.activeInHierarchy).OfType<T>().ToArray();
	}

	public class UnityException : System.Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
