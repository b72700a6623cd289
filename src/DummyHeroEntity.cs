/*
 * Test hero with fixed accuracy and dodge, a settable speed, and no damage taken.
 * ConfigureCoroutine holds isBusy while it initialises and adds a tap collider, so Update does
 * nothing until it finishes. Each Update either walks to an explicitly set target position or,
 * failing that, finds a target, closes in and attacks. When no target is found, it returns to its
 * target position.
 */
using System.Collections;
using Behaviours.TargetBehaviour;
using BridaFen.Common.Singleton;
using UnityEngine;

public class DummyHeroEntity : HeroEntity
{
	float myMovementSpeed;
	public override float movementSpeed
	{
		get
		{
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

	public void SetMovementSpeed(float _movementSpeed)
	{
		myMovementSpeed = _movementSpeed;
	}

	public override IEnumerator ConfigureCoroutine(ChampionInstance _championInstance, Vector2 _initPos)
	{
		// Without a prefab behaviour there is nowhere to parent the tap collider, so setup stops
		// here.
		if (entityPrefabBehaviour == null)
		{
			Log.Error("DummyHeroEntity.ConfigureCoroutine entityPrefabBehaviour is null (1)");
			yield break;
		}
		// Keeps Update idle until setup completes.
		isBusy = true;

		championInstance = _championInstance;

		team = TEAM.PLAYER;

		yield return StartCoroutine(InitCoroutine());

		_targetPosition = _initPos;
		// The tap collider sits on the BattleSceneTap layer under the prefab's colliders, with a
		// radius of 40.
		GameObject go = new GameObject
		{
			name = "TapCollider",
			transform =
			{
				parent = entityPrefabBehaviour.colliders,
				localPosition = Vector3.zero
			},
			layer =  LayerMask.NameToLayer("BattleSceneTap")
		};

		SphereCollider col = go.AddComponent<SphereCollider>();
		col.radius = 40;


		_tapCollider = col;

		currentHp = maxHp;

		isBusy = false;
	}

	/// <summary>
	/// Taps on the dummy hero have no effect.
	/// </summary>
	public override void OnTap()
	{ 
	}

	public override void OnUnTap()
	{ 
	}

	protected override void Update()
	{
		if (isBusy)
			return;

		// A set target position overrides combat until the walk path runs out.
		if (hasTargetPosition)
		{
			UpdateWalkingPath();
			if (currentPath == null)
			{
				hasTargetPosition = false;
			}
			return;
		}

		UpdateCurrentTarget();

		if (targetCharacter == null)
		{
			SearchForTarget();
			if (targetCharacter != null)
			{
				GetPathForTarget();
			}
		}

		if (targetCharacter == null)
		{
			UpdateReturningToTargetPos();
			return;
		}

		// When the target is in range the hero stands idle and attacks only when canAttack allows
		// it.
		if (targetCharacter != null && IsInInteractRange(targetCharacter))
		{
			PlayAnimation(BaseAssetController.AnimationId.idle,  null, null, maxMovementSpeedValue, false);
			if (canAttack)
			{
				Attack();
			}
		}
		else if (currentPath != null)
		{
			UpdateWalkingPath();
		}
		else if (attackType == AttackType.MELEE)
		{
			GetPathForTarget();
		}
	}

	/// <summary>
	/// Damage is ignored, so the dummy hero never loses hp.
	/// </summary>
	public override void ApplyDamageFromInteracterEntity(AttackParams attackParams)
	{ 
	}

	protected override void SearchForTarget()
	{
		if (isInArena)
		{
			SearchForTargetArena();
		}
		else
		{
			SearchForTargetEscape();
		}
	}
}
