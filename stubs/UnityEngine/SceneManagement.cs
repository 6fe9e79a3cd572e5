// Stand-in for the Unity engine: UnityEngine.SceneManagement (imported by the project, never called: there is one scene).
namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
