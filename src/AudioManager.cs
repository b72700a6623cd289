using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// Plays the game's music and sound effects for the whole game: one music track at a time, any
/// number of effects, and effects that repeat until stopped. The music and effects volumes are the
/// player's settings and are kept in the preferences storage.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
	/// <summary>
	/// An effect that plays over and over, for a while or until stopped.
	/// </summary>
	public class RepeatingSfx
	{
		private readonly AudioManager manager;
		private readonly AudioSource source;
		private Coroutine coroutine;
		private bool stopped;

		public RepeatingSfx(AudioManager manager, AudioSource source)
		{
			this.manager = manager;
			this.source = source;
		}

		public bool isPlaying
		{
			get { return !stopped; }
		}

		internal void Start(IEnumerator routine)
		{
			coroutine = manager.StartCoroutine(routine);
		}

		/// <summary>
		/// Stops the repeats; with a fade-out time the sound first fades to silence over that many
		/// seconds.
		/// </summary>
		public void Stop(float fadeOutTime = 0f)
		{
			if (stopped)
			{
				return;
			}

			stopped = true;
			if (manager != null && coroutine != null)
			{
				manager.StopCoroutine(coroutine);
			}
			if (source == null)
			{
				return;
			}

			if (fadeOutTime > 0 && manager != null)
			{
				manager.StartCoroutine(FadeOutCoroutine(fadeOutTime));
			}
			else
			{
				source.Stop();
				Destroy(source);
			}
		}

		private IEnumerator FadeOutCoroutine(float fadeOutTime)
		{
			float startVolume = source.volume;
			float elapsed = 0f;
			while (elapsed < fadeOutTime && source != null)
			{
				elapsed += Time.deltaTime;
				source.volume = startVolume * (1f - Mathf.Clamp01(elapsed / fadeOutTime));
				yield return null;
			}
			if (source != null)
			{
				source.Stop();
				Destroy(source);
			}
		}
	}

	private const string MUSIC_VOLUME_KEY = "AUDIO_MUSIC_VOLUME";
	private const string SFX_VOLUME_KEY = "AUDIO_SFX_VOLUME";

	private AudioSource musicSource;
	private readonly List<AudioSource> sfxSources = new List<AudioSource>();
	private readonly Dictionary<ulong, AudioSource> playingSfx = new Dictionary<ulong, AudioSource>();
	private ulong lastSoundIndex;
	private float? musicVolume;
	private float? sfxVolume;

	public AudioClip playingMusic
	{
		get { return musicSource != null ? musicSource.clip : null; }
	}

	public float MusicVolume
	{
		get
		{
			if (!musicVolume.HasValue)
			{
				musicVolume = KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).GetValue<float>(MUSIC_VOLUME_KEY, 1f);
			}
			return musicVolume.Value;
		}
		set
		{
			musicVolume = Mathf.Clamp01(value);
			KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).SetValue<float>(MUSIC_VOLUME_KEY, musicVolume.Value);
			if (musicSource != null)
			{
				musicSource.volume = musicVolume.Value;
			}
		}
	}

	public float SfxVolume
	{
		get
		{
			if (!sfxVolume.HasValue)
			{
				sfxVolume = KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).GetValue<float>(SFX_VOLUME_KEY, 1f);
			}
			return sfxVolume.Value;
		}
		set
		{
			sfxVolume = Mathf.Clamp01(value);
			KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).SetValue<float>(SFX_VOLUME_KEY, sfxVolume.Value);
			foreach (AudioSource source in sfxSources)
			{
				source.mute = sfxVolume.Value <= 0;
			}
		}
	}

	public bool isSFXEnabled
	{
		get { return SfxVolume > 0; }
	}

	/// <summary>
	/// Replaces the music playing; null stops it. The same clip already playing goes on untouched.
	/// </summary>
	public void PlayMusic(AudioClip clip)
	{
		if (musicSource == null)
		{
			musicSource = gameObject.AddComponent<AudioSource>();
			musicSource.loop = true;
		}

		if (clip == null)
		{
			musicSource.Stop();
			musicSource.clip = null;
			return;
		}

		if (musicSource.clip == clip && musicSource.isPlaying)
		{
			return;
		}

		musicSource.clip = clip;
		musicSource.volume = MusicVolume;
		musicSource.mute = MusicVolume <= 0;
		musicSource.Play();
	}

	/// <summary>
	/// Plays an effect after delay seconds, for its own length or for duration seconds when that is
	/// positive. Returns the index that StopSfxBySoundIndex stops it by; 0 when nothing plays.
	/// </summary>
	public ulong PlaySfx(AudioClip clip, float delay = 0f, float duration = -1f, bool loop = false, float volume = 1f, bool ignoreMute = false)
	{
		if (clip == null || (!ignoreMute && !isSFXEnabled))
		{
			return 0;
		}

		AudioSource source = GetFreeSfxSource();
		source.clip = clip;
		source.loop = loop;
		source.volume = volume * SfxVolume;
		source.mute = false;

		ulong soundIndex = ++lastSoundIndex;
		playingSfx[soundIndex] = source;
		StartCoroutine(PlaySfxCoroutine(soundIndex, source, delay, duration));
		return soundIndex;
	}

	public void StopSfxBySoundIndex(ulong soundIndex)
	{
		AudioSource source;
		if (playingSfx.TryGetValue(soundIndex, out source))
		{
			playingSfx.Remove(soundIndex);
			source.Stop();
			source.loop = false;
		}
	}

	/// <summary>
	/// Plays the clip after delay seconds, again and again with interval seconds between plays,
	/// for loopDuration seconds when that is positive or else until the result is stopped.
	/// </summary>
	public RepeatingSfx PlayRepeatingSfx(AudioClip clip, float delay = 0f, float interval = 0f, float loopDuration = 0f)
	{
		// Each repeating effect has a source of its own, freed when it stops.
		AudioSource source = gameObject.AddComponent<AudioSource>();
		RepeatingSfx repeatingSfx = new RepeatingSfx(this, source);
		repeatingSfx.Start(RepeatingSfxCoroutine(repeatingSfx, source, clip, delay, interval, loopDuration));
		return repeatingSfx;
	}

	private IEnumerator PlaySfxCoroutine(ulong soundIndex, AudioSource source, float delay, float duration)
	{
		if (delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}

		if (!playingSfx.ContainsKey(soundIndex))
		{
			yield break;
		}

		source.Play();

		if (duration > 0)
		{
			yield return new WaitForSeconds(duration);
			StopSfxBySoundIndex(soundIndex);
			yield break;
		}

		while (source.isPlaying)
		{
			yield return null;
		}
		playingSfx.Remove(soundIndex);
	}

	private IEnumerator RepeatingSfxCoroutine(RepeatingSfx repeatingSfx, AudioSource source, AudioClip clip, float delay, float interval, float loopDuration)
	{
		if (delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}

		float endTime = loopDuration > 0 ? Time.time + loopDuration : float.MaxValue;
		source.clip = clip;
		source.loop = false;

		while (repeatingSfx.isPlaying && Time.time < endTime)
		{
			if (clip != null && isSFXEnabled)
			{
				source.volume = SfxVolume;
				source.Play();
			}

			float clipLength = clip != null && clip.length > 0 ? clip.length : 1f;
			yield return new WaitForSeconds(Mathf.Min(clipLength + interval, Mathf.Max(0f, endTime - Time.time)));
		}

		repeatingSfx.Stop();
	}

	/// <summary>
	/// A source that is not playing and belongs to no effect still to play, or a new one.
	/// </summary>
	private AudioSource GetFreeSfxSource()
	{
		foreach (AudioSource source in sfxSources)
		{
			if (!source.isPlaying && !playingSfx.ContainsValue(source))
			{
				return source;
			}
		}

		AudioSource newSource = gameObject.AddComponent<AudioSource>();
		sfxSources.Add(newSource);
		return newSource;
	}
}
