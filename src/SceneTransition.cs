using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The full-screen covers played between scenes. A transition covers the screen (InitFadeIn) while a
/// scene is left or loaded, and PlayFadeIn then uncovers it over the next transition's duration,
/// revealing what is now loaded. InitializationManager creates one of each type through the factory
/// and keeps it for the whole game.
/// </summary>
public static class SceneTransition
{
	public enum TransitionType
	{
		/// <summary>
		/// No type: DisableAllTransitions' default, which disables every transition.
		/// </summary>
		NULL,
		/// <summary>
		/// The scene plays no cover of its own.
		/// </summary>
		None,
		/// <summary>
		/// A cover of a colour or a gradient texture.
		/// </summary>
		ColorFade,
		/// <summary>
		/// A cover showing the screen as it was when the screenshot was taken.
		/// </summary>
		ScreenShot
	}

	/// <summary>
	/// A cover over the whole screen. coverAlpha 1 hides the screen, 0 shows it; a fade in runs the
	/// cover from fully shown to gone, one step each frame.
	/// </summary>
	public abstract class Transition : MonoBehaviour
	{
		protected float coverAlpha;
		protected float fadeDuration;
		protected bool fading;
		protected bool transitionInComplete;

		/// <summary>
		/// True while a fade in is playing.
		/// </summary>
		public bool IsBusy
		{
			get { return fading; }
		}

		/// <summary>
		/// True once the last fade in has uncovered the screen, until the cover is set again.
		/// </summary>
		public bool IsTransitionInComplete
		{
			get { return transitionInComplete; }
		}

		/// <summary>
		/// Covers the screen at once, ready for a fade in.
		/// </summary>
		public virtual void InitFadeIn()
		{
			coverAlpha = 1f;
			fading = false;
			transitionInComplete = false;
		}

		/// <summary>
		/// Takes the cover away at once and stops any fade: the transition is disabled.
		/// </summary>
		public virtual void InitFadeOut()
		{
			coverAlpha = 0f;
			fading = false;
			transitionInComplete = false;
		}

		/// <summary>
		/// Uncovers the screen over SceneTransitionManager.nextTransitionDuration seconds, starting from
		/// a full cover.
		/// </summary>
		public virtual void PlayFadeIn(Texture2D gradient)
		{
			coverAlpha = 1f;
			fadeDuration = SceneTransitionManager.nextTransitionDuration;
			transitionInComplete = false;
			fading = true;
			if (fadeDuration <= 0f)
			{
				EndFadeIn();
			}
		}

		protected virtual void Update()
		{
			if (!fading)
			{
				return;
			}
			// Unscaled time, so a paused game (timeScale 0) still finishes its transition.
			coverAlpha = Mathf.MoveTowards(coverAlpha, 0f, Time.unscaledDeltaTime / fadeDuration);
			if (coverAlpha <= 0f)
			{
				EndFadeIn();
			}
		}

		private void EndFadeIn()
		{
			coverAlpha = 0f;
			fading = false;
			transitionInComplete = true;
		}
	}

	/// <summary>
	/// A cover of a plain colour, or of the gradient texture the scene gives to PlayFadeIn.
	/// </summary>
	public class ColorTransition : Transition
	{
		public Color color = Color.black;
		public Texture2D gradient;

		public override void PlayFadeIn(Texture2D gradient)
		{
			if (gradient != null)
			{
				this.gradient = gradient;
			}
			base.PlayFadeIn(gradient);
		}
	}

	/// <summary>
	/// A cover that shows the screen as it was: TakeScreenShot grabs it at the end of the frame, so the
	/// next scene can load under a still picture of the last one.
	/// </summary>
	public class ScreenShotTransition : ColorTransition
	{
		public Texture2D screenShot;

		public IEnumerator TakeScreenShot()
		{
			// The screen can only be read once the frame has been drawn.
			yield return new WaitForEndOfFrame();
			screenShot = new Texture2D(Screen.width, Screen.height);
			screenShot.Apply();
		}
	}

	/// <summary>
	/// Makes the transitions, each on an object of its own under the factory, which lives for the whole
	/// game, so a cover stays up while the scene under it is replaced.
	/// </summary>
	public class TransitionFactory : MonoBehaviour
	{
		public ColorTransition CreateColorTransition()
		{
			return Create<ColorTransition>("ColorTransition");
		}

		public ScreenShotTransition CreateScreenShotTransition()
		{
			return Create<ScreenShotTransition>("ScreenShotTransition");
		}

		private T Create<T>(string name) where T : Transition
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(transform);
			DontDestroyOnLoad(gameObject);
			return go.AddComponent<T>();
		}
	}
}
