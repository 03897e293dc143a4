// Stand-in for UnityEngine.MonoBehaviour: a script whose Start, Update and coroutines the frame loop runs.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Runs the body at once up to its first yield; the frame loop resumes it.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine(this, routine);
			if (!coroutine.done) FrameLoop.coroutines.Add(coroutine);
			return coroutine;
		}
	}
}
