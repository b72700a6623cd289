/*
 * Test spawn with a settable speed and base hp and no auto-heal. Each hit removes one hp, and
 * SetTargetPos moves its guard position.
 */
using UnityEngine;

public class DummySpawnEntity : SpawnEntity
{
	float myMovementSpeed;
	/// <summary>
	/// Starts at 1, so an unset spawn has one base hp.
	/// </summary>
	int _baseMaxHp = 1;

	public override float movementSpeed
	{
		get
		{
			return Mathf.Clamp(Mathf.Max(myMovementSpeed + movementSpeedPlusQuantity, 0) * movementSpeedFactor, 0.5f, maxMovementSpeedValue);
		}
	}

	public override int maxHp
	{
		get
		{
			float maxHpValue = _baseMaxHp;
			// Example: base 3 with maxHpPlusQuantity -5 gives max(-2, 1) = 1; times a factor of
			// 1.5 that is 1.5, rounded up to 2.
			maxHpValue = Mathf.Max(maxHpValue + maxHpPlusQuantity, 1) * maxHpFactor;
			return Mathf.CeilToInt(maxHpValue);
		}
	}

	protected override SpawnRelocationType spawnRelocationType
	{
		get
		{
			return SpawnRelocationType.STAY_IN_AREA;
		}
	}

	protected override void UpdateAutoHeal()
	{

	}

	public void SetBaseMaxHp(int baseMaxHp)
	{
		_baseMaxHp = baseMaxHp;
		// Refills current hp to the new maximum, so set this before the spawn takes damage.
		currentHp = maxHp;
	}

	public void SetTargetPos(Vector2 pos)
	{
		SetGuardPosition(pos);
		OnGuardPositionChanged();
	}

	public void SetMovementSpeed(float _movementSpeed)
	{
		myMovementSpeed = _movementSpeed;
	}

	public override void ApplyDamageFromInteracterEntity(AttackParams attackParams)
	{
		if (deadFlag)
		{
			return;
		}
		// One hp per hit regardless of the attack's damage.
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
