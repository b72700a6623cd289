using UnityEngine;

/// <summary>
/// Intro animation that can be skipped, which also swaps cameras and restores music.
/// </summary>
public class SkipAnimation : MonoBehaviour
{
  public SceneController sceneController;
  public AudioClip BgmToPlay;
  public Animation animToSkip;
  public Camera mainCamera;
  public Camera OrthoAnimCamera;
  public Camera PerspectiveAnimCamera;
  AudioClip previousAudio;

  /// <summary>
  /// Tutorial storage key; its presence means the intro was already seen or skipped.
  /// </summary>
  public static string skippedMainIntro = "skippedMainIntro";
  public void OnBackButton ()
  {
    SkipAnim();
  }
  
  public void PlayBgm()
  {
    AudioManager.instance.PlayMusic(BgmToPlay);
  }

  public void PlayAnim()
  {
    previousAudio = AudioManager.instance.playingMusic;
    // Music is silenced for the intro, and the previous track comes back on skip.
    AudioManager.instance.PlayMusic(null);
    animToSkip.Rewind();

    gameObject.SetActive(true);
    animToSkip.Play ();
    mainCamera.gameObject.SetActive(false);
  }

  public void SkipAnim()
  {
    animToSkip.Stop();
    
    DisableGameObjects();

    SaveIntroAsViewed();

    // With no earlier track, the scene's default music starts instead.
    if (previousAudio != null)
    {
      AudioManager.instance.PlayMusic(previousAudio);
    }
    else if (sceneController != null)
    {
      sceneController.startsPlayingDefaultMusic = true;
      sceneController.PlayDefaultMusic();
    }
  }

  public void DisableGameObjects()
  {
    OrthoAnimCamera.gameObject.SetActive(false);
    PerspectiveAnimCamera.gameObject.SetActive(false);
    mainCamera.gameObject.SetActive(true);
    gameObject.SetActive(false);
  }

  private void SaveIntroAsViewed()
  {
    if (!KeyValueStorage.Instance(KeyValueStorage.Storage.TUTORIAL).Contains(SkipAnimation.skippedMainIntro))
    {
      KeyValueStorage.Instance(KeyValueStorage.Storage.TUTORIAL).SetValueAsync<bool>(SkipAnimation.skippedMainIntro, true);
    }
  }
}
