// Stand-in for the Unity engine: Gizmos, editor drawing that keeps its colour and draws nothing.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawRay(Ray r) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
