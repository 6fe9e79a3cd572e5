// Stand-in for the Unity engine: what a coroutine can yield (WaitForSeconds, AsyncOperation) and the Coroutine handle.
using System.Collections;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	// Done at once: a coroutine yielding it resumes on the next frame.
	public class AsyncOperation
	{
		public int priority { get; set; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double until;
		internal bool done;
	}
}
