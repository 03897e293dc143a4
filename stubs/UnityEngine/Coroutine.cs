// Stand-in for UnityEngine.Coroutine: a running IEnumerator and what it waits for.
using System.Collections;

namespace UnityEngine {
	public sealed class Coroutine {
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		float resumeAt;
		Coroutine waitFor;
		int frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
			Resume();
		}

		/// <summary>
		/// After a WaitForSeconds once that much game time has passed, after a yielded Coroutine once
		/// it has ended, else on the next frame; at once when its owner is destroyed, to end it.
		/// </summary>
		internal bool due {
			get { return !owner || (frame < FrameLoop.frame && FrameLoop.time >= resumeAt && (waitFor == null || waitFor.done)); }
		}

		/// <summary>
		/// Runs the body to its next yield and notes what it waits for.
		/// </summary>
		internal void Resume() {
			frame = FrameLoop.frame;
			done = !owner || !routine.MoveNext();
			if (done) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeAt = wait == null ? 0 : FrameLoop.time + wait.seconds;
			waitFor = routine.Current as Coroutine;
		}
	}
}
