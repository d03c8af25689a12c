// Stand-in for the Unity engine: audio sources that "play" silently for their clip's length.
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1 }

	// A clip is a name and a length here; the host gives the lengths.
	public class AudioClip : Object
	{
		public float length = 1f;

		public AudioClip() { }

		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public float maxDistance = 500f;
		float time;

		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = clip != null;
			time = 0f;
		}

		public void Stop()
		{
			playing = false;
			time = 0f;
		}

		// One-shots mix over the source without changing what it plays.
		public void PlayOneShot(AudioClip clip) { }

		protected internal override void OnEngineFrame(float deltaTime)
		{
			if (!playing)
				return;
			if (clip == null || !enabled)
			{
				playing = false;
				return;
			}
			time += deltaTime;
			if (time >= clip.length)
			{
				if (loop)
					time = Mathf.Repeat(time, clip.length > 0f ? clip.length : 1f);
				else
					Stop();
			}
		}
	}
}
