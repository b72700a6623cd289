using UnityEngine;

/// <summary>
/// One spectator of the arena crowd; it stands up and cheers when the crowd's tier comes alive.
/// </summary>
public class CrowdGuyController : MonoBehaviour
{
	public const string STAND_TRIGGER = "stand";

	public Animator animator;

	public void PlayStandAnimation()
	{
		if (animator == null)
		{
			animator = GetComponentInChildren<Animator>();
		}
		if (animator != null)
		{
			animator.SetTrigger(STAND_TRIGGER);
		}
	}
}
