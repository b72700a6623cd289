using UnityEngine;
using BridaFen.Common.Singleton;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins.Core;
using Holoville.HOTween.Plugins;
using System;

/// <summary>
/// Test class for the path animation. 
/// This class move along a path the assigned object using the HOTween path plugin. It also is configurable to start auto when enabled (when attached to an active GameObject).
/// </summary>
public class PathAnimationController : MonoBehaviour
{

	public Transform[] pointsToTravelTo;

	public GameObject objectToAnimate;

	public EaseType easeType = EaseType.EaseInCirc;

	[Range(0,100)]
	public float timeToTravel;

	public GameObject objectToTurnOnWhenComplete;
	public bool autoStartWhenEnabled;

	private IEnumerator animationCoroutine;
	private Tweener pathAnimationTweener;


	/// <summary>
	/// The completion object is hidden on every enable, so it shows only after a run finishes.
	/// </summary>
	void OnEnable()
	{
		if (objectToTurnOnWhenComplete != null)
		{
			objectToTurnOnWhenComplete.SetActive(false);
		}

		if (autoStartWhenEnabled)
		{
			Initialize();
			animationCoroutine = StartAnimation();
			StartCoroutine(animationCoroutine);
		}
	}

	/// <summary>
	/// Stops a previous run by killing its tween and coroutine, so re-enabling restarts from the
	/// first point. It does nothing unless a coroutine is held.
	/// </summary>
	void Initialize()
	{
		if (animationCoroutine != null)
		{
			if (pathAnimationTweener != null)
			{
				pathAnimationTweener.Kill();
				pathAnimationTweener = null;
			}
			base.StopCoroutine(animationCoroutine);
			animationCoroutine = null;
		}
	}

	/// <summary>
	/// Point positions are read once here, so moving the points afterwards does not change a
	/// running path.
	/// </summary>
	public IEnumerator StartAnimation()
	{
		objectToAnimate.SetActive(true);

		//create array with all route's points
		Vector3[] positions = new Vector3[pointsToTravelTo.Length];
		int index = 0;
		int max = pointsToTravelTo.Length;
		while (index < max)
		{
			positions[index] = pointsToTravelTo[index].position;
			index++;
		}
		// Takes timeToTravel seconds from start to end of the path, eased by easeType.
		pathAnimationTweener = HOTween.To(objectToAnimate.transform, timeToTravel, new TweenParms()
			.Prop("position", new PlugVector3Path(positions, easeType, false)));

		yield return StartCoroutine(pathAnimationTweener.WaitForCompletion());

		// After this pause the animated object is hidden and the completion object shown.
		yield return new WaitForSeconds(.3f);

		ExecuteOnCompleteTask();

		// Nothing follows this wait; it only keeps the coroutine alive one more second.
		yield return new WaitForSeconds(1);
	}

	private void ExecuteOnCompleteTask()
	{
		pathAnimationTweener = null;

		objectToAnimate.SetActive(false);

		if (objectToTurnOnWhenComplete != null)
		{
			objectToTurnOnWhenComplete.SetActive(true);
		}
	}
}

/// <summary>
/// Relic prefab controller.
/// This class is abstract, because the concrete prefabs have different sprites,
/// and i want to reuse the configuration method in both prefabs
/// </summary>
public abstract class RelicPrefabController : MonoBehaviour
{
	public UISprite frame;
	public UISprite core;

	public abstract void Configure(RelicDM relic);
}
