// Stand-in for UnityEngine.AudioSource: keeps the clip, pitch, volume, whether it plays and the last one-shot clip; nothing is heard.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool playing;
		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1;
		public float volume { get; set; } = 1;
		/// <summary>Playing from Play until Stop, and only while the source is enabled on an active object.</summary>
		public bool isPlaying => playing && isActiveAndEnabled;
		/// <summary>Stand-in only: the clip last played through PlayOneShot.</summary>
		public AudioClip lastOneShot { get; private set; }
		// A disabled source or one on an inactive object does not play, as in Unity.
		public void Play() => playing = isActiveAndEnabled;
		public void Stop() => playing = false;
		public void PlayOneShot(AudioClip clip) { if (isActiveAndEnabled) lastOneShot = clip; }
	}
}
