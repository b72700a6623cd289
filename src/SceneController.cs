/*
 * Base component for a scene's root object, carrying out its side of the scene transitions driven
 * by SceneTransitionManager. Awake registers the root, reads the current scene model and picks up
 * the root's Animator. OnPrepareTransitionIn must run before OnWarmTransitionIn, since the latter
 * reads the list the former builds. Both begin-transition coroutines end in
 * WaitForAnimationInState. It reports back through AllTransitionsDone once the Animator has played
 * the In or Out state through once, or at once when there is no Animator.
 */
using BridaFen.Common.Singleton;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneController : MonoBehaviour
{
	/// <summary>
	/// The member names double as Animator state names. They are joined to BASE_LAYER as
	/// "BaseLayer.In" and "BaseLayer.Out" and matched with IsName, so renaming one breaks the match
	/// with the animator.
	/// </summary>
	public enum TransitionType
	{
		In,
		Out
	}

	private const string BASE_LAYER = "BaseLayer";

	protected Animator animFadeInOut = null;

    [SerializeField]
    public SceneTransition.TransitionType transitionType = SceneTransition.TransitionType.ScreenShot;
    [SerializeField]
    public Texture2D transitionGradient;

    /// <summary>
    /// Set just before the game object is destroyed. Unity's Destroy takes effect at frame end, so
    /// Destroyed reports the teardown earlier than a null check would.
    /// </summary>
    private bool destroyed;
    public bool Destroyed
    {
        get { return destroyed; }
    }

    /// <summary>
    /// Children that were already inactive when OnPrepareTransitionIn ran; null outside the window
    /// between preparing and warming.
    /// </summary>
    private List<GameObject> disabledGameObjects;

    protected SceneModel sceneModel;
    
    public bool crossFadeTransitionOut = false;

    public AudioClip lightSideBgm;
    public AudioClip darkSideBgm;
    
    public bool startsPlayingDefaultMusic;

    public virtual void OnBackButton()
    {
        // PopScene is tried only when no popup is open, and if it returns false the player is
        // asked to confirm quitting. With a popup open, the button does nothing.
        if (PopupManager.PopupCount == 0 && !SceneTransitionManager.PopScene())
        {
            BackButton.ConfirmQuitApplication();
        }
    }

    public void OnHelpButton()
    {
        if (PopupManager.PopupCount == 0)
        {
            PopupManager.ShowPopup(PopupDataModel.HelpPopup());
        }
    }

    public virtual void Awake()
    {
        InitializationManager.Instantiate();

        // Safe check to ensure IM goes online for slow games
        // (i.e. the IM hasn't gone offline yet)
        if (Singleton<InitializationManager>.instance.CurrentState < InitializationManager.State.BootReady)
        {
            Singleton<InitializationManager>.instance.ExecuteOnState(
                InitializationManager.State.BootReady,
                () => Singleton<InitializationManager>.instance.GoOnline()
            );
        }
        
        SceneTransitionManager.RegisterSceneRoot(this);
        sceneModel = SceneTransitionManager.CurrentSceneDM;

        animFadeInOut = GetComponent<Animator>();
    }

    /// <summary>
    /// Reactivates the root, then sets each child recorded by OnPrepareTransitionIn back to
    /// inactive, so children that were hidden stay hidden. It relies on that list: without the
    /// prepare step, the loop meets a null list.
    /// </summary>
    public void OnWarmTransitionIn()
    {
        gameObject.SetActive(true);

        foreach (GameObject go in disabledGameObjects)
        {
            go.SetActive(false);
        }
        disabledGameObjects = null;
    }

    public void OnPrepareTransitionIn()
    {
        FindDisabledGameObjects();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts the music and closes a fading loading popup if one is playing. It then plays the
    /// shared screen transition's fade-in and waits while it is busy. Last, it plays the In state
    /// and waits for that to finish.
    /// </summary>
    public virtual IEnumerator OnBeginTransitionIn()
    {
        PlayDefaultMusic();

        if (LoadingPopupManager.playingLoadingPopUpWithFade)
        {
            yield return StartCoroutine(LoadingPopupManager.CloseLoadingPopUpWithFadeInCoroutine(true, true));
        }

        if (transitionType != SceneTransition.TransitionType.None)
        {
            // Make sure other transitions are disabled
            Singleton<InitializationManager>.instance.DisableAllTransitions(transitionType);

            SceneTransition.Transition trans = Singleton<InitializationManager>.instance.GetTransition(transitionType);

            if (trans != null)
            {
                yield return null;
                
                trans.PlayFadeIn(transitionGradient);
                while (trans.IsBusy)
                {
                    yield return null;
                }
            }
        }

        if (animFadeInOut)
        {
            animFadeInOut.Play(BASE_LAYER + '.' + TransitionType.In);
        }
        yield return StartCoroutine(WaitForAnimationInState(TransitionType.In));
    }
    
    public virtual void PlayDefaultMusic()
    {
        if (!startsPlayingDefaultMusic)
        {
            return;
        }

        if (Singleton<UserProfileManager>.instance.mainMusicForceSide == ForceSide.NONE)
        {
            Singleton<UserProfileManager>.instance.SetMainMusicForceSide(ForceSide.NONE);
        }

        // A side with no clip assigned plays null, and any other side value leaves the music
        // untouched.
        switch (Singleton<UserProfileManager>.instance.mainMusicForceSide)
        {
            case ForceSide.LIGHT_SIDE:
                if (lightSideBgm != null)
                {
                    Singleton<AudioManager>.instance.PlayMusic(lightSideBgm);
                }
                else
                {
                    Singleton<AudioManager>.instance.PlayMusic(null);
                }
                break;
            case ForceSide.DARK_SIDE:
                if (darkSideBgm != null)
                {
                    Singleton<AudioManager>.instance.PlayMusic(darkSideBgm);
                }
                else
                {
                    Singleton<AudioManager>.instance.PlayMusic(null);
                }
                break;
        }
    }

    public virtual IEnumerator OnBeginTransitionOut()
    {
        if (animFadeInOut)
        {
            if (crossFadeTransitionOut)
            {
                // 0.5 is the normalized transition duration that Animator.CrossFade takes, half
                // the target state's length.
                animFadeInOut.CrossFade(BASE_LAYER + '.' + TransitionType.Out, 0.5f);
            }
            else
            {
                animFadeInOut.Play(BASE_LAYER + '.' + TransitionType.Out);
            }
        }
        yield return StartCoroutine(WaitForAnimationInState(TransitionType.Out));
    }

    public void OnEndTransitionOut()
    {
        destroyed = true;
        Destroy(gameObject);
    }

    protected void AllTransitionsDone(TransitionType type)
    {
        switch (type)
        {
            case TransitionType.In:
                SceneTransitionManager.FinishedTransitionIn(this);
                break;
            case TransitionType.Out:
                SceneTransitionManager.FinishedTransitionOut(this);
                break;
        }
    }

    private void FindDisabledGameObjects()
    {
        disabledGameObjects = new List<GameObject>();
        AddDisabledChildren(transform);
    }

    private void AddDisabledChildren(Transform parent)
    {
        // Walks the whole hierarchy depth first. A child counts by its own activeSelf flag, and
        // the search continues below it even when it is inactive.
        foreach (Transform child in parent)
        {
            if (!child.gameObject.activeSelf)
            {
                disabledGameObjects.Add(child.gameObject);
            }

            AddDisabledChildren(child);
        }
    }

    /// <summary>
    /// Detects the end of one play by watching normalizedTime % 1 drop. Example: readings of 0.1,
    /// 0.5 and 0.9, then 0.05 after the wrap, report done on the 0.05 frame. Frames before the
    /// animator enters the named state are skipped with an info log, and an equal reading changes
    /// nothing.
    /// </summary>
    private IEnumerator WaitForAnimationInState(TransitionType transitionType)
    {
        // If there's no animator we assume we're done
        if (!animFadeInOut)
        {
            AllTransitionsDone(transitionType);
            yield break;
        }

        // only way I've found to do this is to check an invariant that should hold true in each frame
        // until the animation is done
        // i.e. that the playback position never goes backwards

        float lastValue = 0.0f;
        while (true)
        {
            AnimatorStateInfo currentState = animFadeInOut.GetCurrentAnimatorStateInfo(0);
            if (!currentState.IsName(transitionType.ToString()))
            {
                Log.Info("SceneController.WaitForAnimationInState waiting for stage [{0}]", transitionType.ToString());
                yield return null;
                continue;
            }

            if (currentState.IsName(transitionType.ToString()))
            {
                float playbackTime = currentState.normalizedTime % 1;
                if (playbackTime > lastValue)
                {
                    lastValue = playbackTime;
                }
                else if (lastValue > playbackTime)
                {
                    // got to the end - next iteration indicates the animation has started over
                    Log.Info("SceneController.WaitForAnimationInState animation end detected ... ");
                    AllTransitionsDone(transitionType);
                    yield break;
                }
            }
            yield return null;
        }
    }
}
