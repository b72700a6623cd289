// Stand-in for UnityEngine.AudioSource (Unity engine API): plays nothing but keeps what it plays and for how long.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		float startTime = -1f;

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;

		public bool isPlaying
		{
			get { return startTime >= 0f && clip != null && ( loop || Time.time - startTime < clip.length / Mathf.Max( pitch, 0.01f ) ); }
		}

		public void Play()
		{
			startTime = Time.time;
		}

		public void PlayOneShot( AudioClip oneShot, float volumeScale = 1f )
		{
			clip = oneShot;
			Play();
		}

		public void Stop()
		{
			startTime = -1f;
		}
	}
}
