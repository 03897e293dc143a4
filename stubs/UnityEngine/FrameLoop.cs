// Stand-in for the frame loop that the Unity engine runs; the host drives it a frame at a time.
using System.Collections.Generic;

namespace UnityEngine {
	public static class FrameLoop {
		/// <summary>
		/// Game time in seconds.
		/// </summary>
		public static float time;
		internal static int frame;
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		/// <summary>
		/// Advances game time by deltaTime, runs Start on each script that has not run it, Update on
		/// every live one, then resumes the coroutines that are due.
		/// </summary>
		public static void Step(float deltaTime) {
			time += deltaTime;
			frame++;
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.all.ToArray())
				foreach (Component c in go.components)
					if (c is MonoBehaviour script && script.enabled) live.Add(script);
			foreach (MonoBehaviour script in live) if (started.Add(script)) script.Call("Start", new object[0]);
			foreach (MonoBehaviour script in live) if (script) script.Call("Update", new object[0]);
			foreach (Coroutine coroutine in coroutines.ToArray()) if (coroutine.due) coroutine.Resume();
			coroutines.RemoveAll(coroutine => coroutine.done);
			Input.keyDown = Input.keyUp = KeyCode.None;
		}

		/// <summary>
		/// Destroys every object, as a scene load does.
		/// </summary>
		public static void Clear() {
			foreach (GameObject go in GameObject.all.ToArray()) Object.Destroy(go);
		}
	}
}
