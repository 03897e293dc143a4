// Stand-in for UnityEngine.WaitForSeconds: a coroutine that yields it resumes once that much game time has passed.
namespace UnityEngine {
	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
