using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// Drives this Animator from the mini-game clock: its speed is its own default speed times the
/// mini-game time scale, so pausing or fast-forwarding the game affects it too.
/// </summary>
[RequireComponent(typeof(Animator))]
public class MiniGameAnimatorTimeUpdater : MonoBehaviour
{
	private Animator animator;
	private float defaultSpeed = 1f;

	void Awake()
	{
		animator = GetComponent<Animator>();
		if (animator != null)
		{
			defaultSpeed = animator.speed;
		}
		Singleton<MiniGameRealTime>.instance.AddTimeScaleChangeReceiver(GetInstanceID(), HandleonTimeScaleChanged);
		RefreshSpeed();
	}

	void OnDestroy()
	{
		if (Singleton<MiniGameRealTime>.instance != null)
		{
			Singleton<MiniGameRealTime>.instance.RemoveTimeScaleChangeReceiver(GetInstanceID());
		}
	}

	/// <summary>
	/// Sets the speed the Animator plays at when the game runs at normal speed.
	/// </summary>
	public void ChangeDefaultSpeed(float speed)
	{
		defaultSpeed = speed;
		RefreshSpeed();
	}

	private void HandleonTimeScaleChanged(float currentTimeScale)
	{
		if (animator != null)
		{
			animator.speed = defaultSpeed * currentTimeScale;
		}
	}

	private void RefreshSpeed()
	{
		HandleonTimeScaleChanged(Singleton<MiniGameRealTime>.instance.timeScale);
	}
}
