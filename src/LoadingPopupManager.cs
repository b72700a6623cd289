using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loading popup: shown while something is awaited (a server call, a scene to load), it blocks
/// input. Each ShowLoadingPopup gives an id, which ClearLoadingPopup takes back; the popup stays while
/// any id is out. The popup is the root of LoadingPopupScene, loaded on top of the other scenes and kept
/// across scene loads, so a loading shown before a scene change covers the change. The fade form
/// (ShowLoadingPopUpWithFadeIn) stays until the next scene's transition in closes it.
/// </summary>
public class LoadingPopupManager : MonoBehaviour
{
	/// <summary>
	/// An id given out, the parts of the popup it asks for, and from when the popup shows for it.
	/// </summary>
	private class Request
	{
		public int id;
		public LoadingParams loadingParams;
		public float visibleAt;
	}

	private const string LOADING_SCENE = "LoadingPopupScene";

	private static readonly List<Request> requests = new List<Request>();
	private static int lastId;
	private static int fadeLoadingId;
	private static SceneTransition.TransitionType fadeTransitionType = SceneTransition.TransitionType.ScreenShot;
	private static LoadingPopupManager shownPopup;
	private static int sceneRequestedFrame = -1;

	/// <summary>
	/// The parts of the popup shown: every active request's flags together.
	/// </summary>
	public LoadingParams shownParams;

	/// <summary>
	/// True from ShowLoadingPopUpWithFadeIn until the loading it shows is closed with a fade in.
	/// </summary>
	public static bool playingLoadingPopUpWithFade { get; private set; }

	/// <summary>
	/// True while a loading is shown or awaited: taps are not for the screen under it.
	/// </summary>
	public static bool ShouldBlockInput
	{
		get { return requests.Count > 0 || playingLoadingPopUpWithFade; }
	}

	/// <summary>
	/// The loading popup shown now; null when none is.
	/// </summary>
	public static LoadingPopupManager shown
	{
		get { return shownPopup; }
	}

	/// <summary>
	/// Blocks input at once and shows the loading popup after the delay (if it is still wanted then).
	/// Returns the id that ClearLoadingPopup takes.
	/// </summary>
	public static int ShowLoadingPopup(float delay = 0f, LoadingParams loadingParams = LoadingParams.Small)
	{
		Request request = new Request
		{
			id = ++lastId,
			loadingParams = loadingParams,
			visibleAt = Time.unscaledTime + Mathf.Max(0f, delay)
		};
		requests.Add(request);

		if (delay > 0f)
		{
			InitializationManager.instance.StartCoroutine(ShowAfterDelay(request, delay));
		}
		else
		{
			UpdatePopup();
		}
		return request.id;
	}

	/// <summary>
	/// Takes back an id; the popup closes with the last one. An id not out (already cleared, or never
	/// given) is ignored.
	/// </summary>
	public static void ClearLoadingPopup(int id)
	{
		if (requests.RemoveAll(r => r.id == id) > 0)
		{
			UpdatePopup();
		}
	}

	/// <summary>
	/// Covers the screen with a picture of it, shows the full loading under the cover, and fades the
	/// cover away. The loading then stays until CloseLoadingPopUpWithFadeInCoroutine (played by the next
	/// scene's transition in).
	/// </summary>
	public static IEnumerator ShowLoadingPopUpWithFadeIn(SceneTransition.TransitionType transitionType, Texture2D gradient = null, LoadingParams loadingParams = LoadingParams.Full)
	{
		if (!playingLoadingPopUpWithFade)
		{
			fadeLoadingId = ShowLoadingPopup(0f, loadingParams);
			playingLoadingPopUpWithFade = true;
		}
		fadeTransitionType = transitionType;

		if (InitializationManager.instance.GetTransition(transitionType) != null)
		{
			yield return InitializationManager.instance.StartCoroutine(
				InitializationManager.instance.PlayTransitionInOfGivenType(transitionType, true, gradient, true));
		}
	}

	/// <summary>
	/// Closes the fade loading: with takeScreenShot the screen (the loading) is covered with a picture
	/// of it first, then the loading goes and the cover fades away, waited for with waitForCompletion.
	/// </summary>
	public static IEnumerator CloseLoadingPopUpWithFadeInCoroutine(bool takeScreenShot, bool waitForCompletion)
	{
		if (!playingLoadingPopUpWithFade)
		{
			yield break;
		}

		SceneTransition.Transition transition = InitializationManager.instance.GetTransition(fadeTransitionType);
		SceneTransition.ScreenShotTransition screenShotTransition = transition as SceneTransition.ScreenShotTransition;
		if (takeScreenShot && screenShotTransition != null)
		{
			yield return screenShotTransition.StartCoroutine(screenShotTransition.TakeScreenShot());
			screenShotTransition.InitFadeIn();
		}

		playingLoadingPopUpWithFade = false;
		ClearLoadingPopup(fadeLoadingId);

		if (transition != null)
		{
			transition.PlayFadeIn(null);
			while (waitForCompletion && !transition.IsTransitionInComplete)
			{
				yield return null;
			}
		}
	}

	private static IEnumerator ShowAfterDelay(Request request, float delay)
	{
		yield return new WaitForSeconds(delay);
		if (requests.Contains(request))
		{
			UpdatePopup();
		}
	}

	/// <summary>
	/// Shows, changes or closes the popup after the requests that are due.
	/// </summary>
	private static void UpdatePopup()
	{
		LoadingParams wanted = 0;
		foreach (Request request in requests)
		{
			if (request.visibleAt <= Time.unscaledTime)
			{
				wanted |= request.loadingParams;
			}
		}

		if (wanted == 0)
		{
			if (shownPopup != null)
			{
				Destroy(shownPopup.transform.root.gameObject);
			}
			shownPopup = null;
			return;
		}

		if (shownPopup != null)
		{
			shownPopup.shownParams = wanted;
		}
		else if (sceneRequestedFrame < Time.frameCount)
		{
			// Built at the end of the frame; its Awake takes the flags then.
			sceneRequestedFrame = Time.frameCount;
			Application.LoadLevelAdditive(LOADING_SCENE);
		}
	}

	private void Awake()
	{
		if (shownPopup != null && shownPopup != this)
		{
			Destroy(transform.root.gameObject);
			return;
		}
		shownPopup = this;
		DontDestroyOnLoad(gameObject);
		UpdatePopup();
	}

	private void OnDestroy()
	{
		if (shownPopup == this)
		{
			shownPopup = null;
		}
	}
}
