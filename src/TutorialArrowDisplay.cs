/*
 * A tutorial arrow that lives only during one tutorial step. It either stays where it was placed
 * or follows a transform in the mini-game scene.
 */
using System;
using UnityEngine;

public class TutorialArrowDisplay : MonoBehaviour
{
	private Transform target;

	private TutorialState.Step step;

	public bool isUsingTarget;

	[NonSerialized]
	private Vector3 offset;

	public void Configure(TutorialState.Step _step, Transform _target, Vector3 _offset)
	{
		if (_target != null)
		{
			target = _target;
			isUsingTarget = true;
		}
		step = _step;
		offset = _offset;
	}

	public void Configure(TutorialState.Step _step)
	{
		Configure(_step, null, Vector3.zero);
	}

	private void Update()
	{
		if (TutorialState.currentStep != step)
		{
			// The arrow removes itself as soon as the tutorial moves past its step.
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			if (!isUsingTarget)
			{
				return;
			}
			// A destroyed target compares equal to null in Unity, so the arrow goes with it.
			if (target == null)
			{
				UnityEngine.Object.Destroy(base.gameObject);
				return;
			}
			// The target's position plus the offset is projected through the mini-game camera into
			// viewport space and then back into world space with the UI camera. This keeps the
			// arrow on the target on screen.
			Vector3 position = DisposableSingleton<UIManager>.instance.mainCamera.ViewportToWorldPoint(DisposableSingleton<Director>.instance.miniGameCamera.WorldToViewportPoint(target.position + offset));
			// The arrow is set to the UI camera's own depth.
			position.Set(position.x, position.y, DisposableSingleton<UIManager>.instance.mainCamera.transform.position.z);
			base.transform.position = position;
		}
	}
}
