// Stand-in for UnityEngine.AudioSource: there is no sound device, so a clip played is printed.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
			Debug.Log("Play " + clip.name);
		}

		public void Stop() {
			isPlaying = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			Debug.Log("Play " + clip.name);
		}
	}
}
