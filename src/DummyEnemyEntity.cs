/*
 * Test enemy with fixed stats: it always hits, never dodges and loses exactly one hp per hit. Its
 * speed is set from outside, and it walks through a DummyWalkingModule toward a position given by
 * SetTargetPos.
 */
using System.Collections;
using UnityEngine;

public class DummyEnemyEntity : EnemyEntity
{
	float myMovementSpeed;
	public override float movementSpeed
	{
		get
		{
			// With no speed set the sum is 0, so the clamp raises the result to the 0.5 floor.
			return Mathf.Clamp(Mathf.Max(myMovementSpeed + movementSpeedPlusQuantity, 0) * movementSpeedFactor, 0.5f, maxMovementSpeedValue);
		}
	}

	public override float accuracy
	{
		get
		{
			return 1000f;
		}
	}

	public override float dodge
	{
		get
		{
			return 0;
		}
	}

	public override IEnumerator ConfigureCoroutine(EntityFactory.CreateEnemyParams enemyParams)
	{
		yield return StartCoroutine(base.ConfigureCoroutine(enemyParams));

		// Replaces any walkModule the base coroutine attached from a path.
		SplineWalkingModule tdwalk = gameObject.AddComponent<DummyWalkingModule>();
		tdwalk.target = this;
		tdwalk.Init(enemyParams.isFirstOfSubwave);
		walkModule = tdwalk;

		SetBehaviour(new BaseEnemyBehaviour());
	}

	public void SetMovementSpeed(float _movementSpeed)
	{
		myMovementSpeed = _movementSpeed;
	}

	protected override void Update()
	{
		// Unlike EnemyEntity.Update, there is no mission-finished check here.
		if (behaviour != null)
		{
			behaviour.UpdateBehaviour();
		}
	}

	public void SetTargetPos(Vector2 pos)
	{
		(walkModule as DummyWalkingModule).SetTargetPos(pos);
	}

	public override void ApplyDamageFromInteracterEntity(AttackParams attackParams)
	{
		if (deadFlag)
		{
			return;
		}
		// Each hit removes one hp whatever the attack's damage, and the notifier also reports 1.
		currentHp--;
		if (currentHp <= 0)
		{
			Die(true);
		}
		if (DebugController.areMiniGameDamageNotifiersActive)
		{
			HpChangeNotifierService.instance.NotifyDamage(this, 1f, attackParams.isCritical);
		}
	}
}
