/*
 * Shows tap feedback at the tapped point, using either a map marker or a path marker. Awake finds
 * each marker's child animation and audio source and stores them in a TapData, together with one
 * sound bundle looked up by soundKey. reactToTap then picks the marker, moves it to the tap and
 * plays it. Awake must have run first; until then neither TapData counts as set, so taps do
 * nothing.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class TerrainTapHandler : MonoBehaviour
{
	public GameObject mapTapGameObject;

	public GameObject pathTapGameObject;

	public bool useMapTap;

	public string soundKey;

	/// <summary>
	/// Stays at its default when mapTapGameObject is unassigned, so isSet is false and map taps are
	/// ignored.
	/// </summary>
	private TerrainTapHandler.TapData terrainData;

	private TerrainTapHandler.TapData pathData;

	private void Awake()
	{
		// The bundle is looked up once here, and both markers share it.
		UIPlayDynamicSoundConfig.SoundBundle soundBundle = UIPlayDynamicSoundConfig.Instance.TryGetValue(this.soundKey);
		if (this.mapTapGameObject != null)
		{
			this.terrainData.tpa = this.mapTapGameObject.GetComponentInChildren<TexturePackerAnimation>();
			this.terrainData.source = this.mapTapGameObject.GetComponentInChildren<AudioSource>();
			this.terrainData.soundBundle = soundBundle;
		}
		if (this.pathTapGameObject != null)
		{
			this.pathData.tpa = this.pathTapGameObject.GetComponentInChildren<TexturePackerAnimation>();
			this.pathData.source = this.pathTapGameObject.GetComponentInChildren<AudioSource>();
			this.pathData.soundBundle = soundBundle;
		}
	}

	public void reactToTap(Vector3 mousePosition, bool onPath)
	{
		// An off-path tap uses the map marker only when useMapTap is on. Otherwise it does
		// nothing, because the else branch also requires onPath.
		if (!onPath && this.useMapTap && this.terrainData.isSet)
		{
			this.mapTapGameObject.transform.localPosition = VectorUtils.GetEntityPosition3D(mousePosition);
			this.terrainData.Play();
		}
		else if (this.pathTapGameObject != null && onPath && this.pathData.isSet)
		{
			this.pathTapGameObject.transform.localPosition = VectorUtils.GetEntityPosition3D(mousePosition);
			this.pathData.Play();
		}
	}

	private struct TapData
	{
		public AudioSource source;

		public TexturePackerAnimation tpa;

		public UIPlayDynamicSoundConfig.SoundBundle soundBundle;

		public bool isSet
		{
			get
			{
				// A marker counts as ready when it has a sound, an animation or both.
				return this.source != null || this.tpa != null;
			}
		}

		public void Play()
		{
			// Sound is gated by the SFX setting, but the animation below plays regardless.
			if (this.source != null && Singleton<AudioManager>.instance.isSFXEnabled)
			{
				if (this.soundBundle != null)
				{
					UIPlayDynamicSoundConfig.SoundConfig soundConfig = this.soundBundle.nextConfig;
					// When the bundle yields no config, the source replays whatever clip, volume
					// and pitch it already holds.
					if (soundConfig != null)
					{
						this.source.clip = soundConfig.audioClip;
						this.source.volume = soundConfig.volume;
						this.source.pitch = soundConfig.pitch;
					}
				}
				this.source.Play();
			}
			if (this.tpa != null)
			{
				this.tpa.Play(null, null);
			}
		}
	}
}
