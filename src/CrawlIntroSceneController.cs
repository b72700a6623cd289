/*
 * Plays the intro animation with the music silenced. On skip or back it marks the intro as seen
 * and restores the music that was playing before. After a loading popup fades in, it pushes the
 * planet selection scene. MustSeeCrawlIntro reads the same tutorial flag that skipping writes.
 */
using UnityEngine;
using System.Collections;

public class CrawlIntroSceneController : SceneController
{
	public AudioClip BgmToPlay;
	public Animation animToSkip;

	public Camera OrthoAnimCamera;
	public Camera PerspectiveAnimCamera;

	public SceneRegistry nextScene;

	public static string MUST_SEE_CRAWL_INTRO = "mustSeeMainIntro";

	/// <summary>
	/// Captured in PlayAnim before silencing; it is null when nothing was playing, and then the
	/// music stays off after a skip.
	/// </summary>
	private AudioClip previousAudio;

	void Start ()
	{
		PlayAnim();
	}
	
	public void PlayBgm()
	{
		BridaFen.Common.Singleton.Singleton<AudioManager>.instance.PlayMusic(BgmToPlay);
	}
	
	public void PlayAnim()
	{
		previousAudio = BridaFen.Common.Singleton.Singleton<AudioManager>.instance.playingMusic;
		BridaFen.Common.Singleton.Singleton<AudioManager>.instance.PlayMusic(null);
		animToSkip.Rewind();
		animToSkip.Play();
	}

	public void SkipAnim()
	{
		SaveIntroAsViewed();

		if (previousAudio != null)
			BridaFen.Common.Singleton.Singleton<AudioManager>.instance.PlayMusic(previousAudio);

		// The scene push waits for the popup's fade-in to finish.
		StartCoroutine( GoToNextScene() );
	}

	IEnumerator GoToNextScene()
	{
		yield return StartCoroutine(
			LoadingPopupManager.ShowLoadingPopUpWithFadeIn(
				SceneTransition.TransitionType.ScreenShot, null, 
				LoadingParams.Full | LoadingParams.BgmMusic
				)
			);
		
		SceneTransitionManager.PushWithPromotions(
			SceneRegistry.PlanetSelectionScene, 
			null, 
			false);
	}

	void SaveIntroAsViewed()
	{
		// Written asynchronously and not awaited; the next scene starts loading without waiting
		// for the save.
		KeyValueStorage.Instance(KeyValueStorage.Storage.TUTORIAL).SetValueAsync<bool>(MUST_SEE_CRAWL_INTRO, false);
	}

	public static bool MustSeeCrawlIntro()
	{
		// Returns true when the key is absent.
		bool mustSeeMainIntro = KeyValueStorage.Instance(KeyValueStorage.Storage.TUTORIAL).GetValue<bool>(MUST_SEE_CRAWL_INTRO, true);
		return mustSeeMainIntro;
	}

	public override void OnBackButton()
	{
		SkipAnim();
	}
}
