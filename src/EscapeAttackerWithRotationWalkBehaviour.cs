/*
 * Escaping attacker that turns toward its target, or toward its movement direction without one,
 * walks every update, and fires only after a half-second rotation delay run as a coroutine.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;

public class EscapeAttackerWithRotationWalkBehaviour : EscapeAttackerWalkBehaviour
{
	/// <summary>
	/// Stops a second delayed attack from starting while one is pending; it is cleared once the
	/// attack fires.
	/// </summary>
	private bool rotatingBeforeAttack = false;
	private const float timeToRotatBeforeAttack = 0.5f;

	public EscapeAttackerWithRotationWalkBehaviour(EnemyEntity _self) : base(_self)
	{

	}

	public override bool shouldChangeDirection
	{
		get
		{
			return false;
		}
	}

	public override void UpdateBehaviour()
	{
		if (self.targetCharacter != null)
		{
			self.assetController.FaceTowardsWithRotation(self.targetCharacter.position2D, self.position2D);
		}
		else
		{
			self.assetController.FaceTowardsWithRotation(self.movementDirection);
		}

		if (self.targetCharacter != null && !rotatingBeforeAttack && self.canAttack)
		{
			rotatingBeforeAttack = true;
			self.StartCoroutine(AttackWithDelay());
		}

		self.UpdateWalking(false);
	}

	private IEnumerator AttackWithDelay()
	{
		yield return self.StartCoroutine(Singleton<MiniGameRealTime>.instance.Wait(timeToRotatBeforeAttack));
		self.Attack();
		rotatingBeforeAttack = false;
	}
}
