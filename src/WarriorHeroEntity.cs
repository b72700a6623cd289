/*
 * Controls a melee-style hero that can hold several targets at once, up to the champion's attacker
 * slots, with the first list entry serving as targetCharacter. Each frame Update heals, follows
 * any pending move, refreshes targets on a throttle and attacks when the primary target is in
 * range. AddTarget and RemoveTarget register and unregister this hero as an attacker on the
 * target, so the list and each target's attacker records change together. Arena and escape modes
 * use the same search and differ only in when existing targets are dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class WarriorHeroEntity : HeroEntity
{
	/// <summary>
	/// -1 means not computed yet; the getter fills it on first read.
	/// </summary>
	private int _attackerSlots = -1;

	public List<CharacterEntity> targetCharacters = new List<CharacterEntity>();

	private int attackerSlots
	{
		get
		{
			if (_attackerSlots < 0)
			{
				// At least one slot: a configured 0 gives 1, and 3 gives 3. The value is then
				// cached.
				_attackerSlots = Mathf.Max(championInstance.championDM.attackerSlots, 1);
			}
			return _attackerSlots;
		}
	}

	public override CharacterEntity targetCharacter
	{
		get
		{
			if (targetCharacters.Count == 0)
			{
				return null;
			}
			return targetCharacters[0];
		}
		set
		{
			// The assigned value is never stored. When the base _targetCharacter field is null,
			// every target is removed, back to front so the remaining indexes stay valid.
			// RefreshTarget relies on this to clear all targets.
			if (_targetCharacter == null)
			{
				for (int index = targetCharacters.Count - 1; index >= 0; index--)
				{
					RemoveTarget(index);
				}
			}
			else
			{
				Log.Error("WarriorHeroEntity. setting targetCharacter...you should use AddTarget() method instead");
			}
		}
	}

	private void AddTarget(CharacterEntity character)
	{
		if (character == null || character.deadFlag)
		{
			Log.Error("WarriorHeroEntity.AddTarget... cannot add dead character");
		}
		// A full list or a failed AddAttacker registration leaves the list unchanged, so only
		// registered attackers enter it.
		if (targetCharacters.Count >= attackerSlots)
		{
			Log.Error("WarriorHeroEntity.AddTarget... maxTargets exceeded");
		}
		else if (character != null && !character.AddAttacker(this))
		{
			Log.Error("WarriorHeroEntity.AddTarget: could not add character as attacker");
		}
		else
		{
			targetCharacters.Add(character);
			// A new first target needs its opening hit again.
			if (targetCharacters.Count == 1)
			{
				hasPendingFirstHit = true;
			}
		}
	}

	private void RemoveTarget(int index)
	{
		if (index >= targetCharacters.Count)
		{
			Log.Error("WarriorHeroEntity.RemoveTarget: index out of range");
			return;
		}
		// Removing the primary target promotes the next one, which then needs its opening hit.
		if (index == 0)
		{
			hasPendingFirstHit = true;
		}
		CharacterEntity characterEntity = targetCharacters[index];
		targetCharacters.RemoveAt(index);
		if (characterEntity != null && !characterEntity.RemoveAttacker(this))
		{
			Log.Error("WarriorHeroEntity.RemoveTarget: could not remove previous target character when updating it");
		}
	}

	protected override void Update()
	{
		if (!deadFlag)
		{
			UpdateAutoHeal();
			// While busy the hero keeps its targets current but does not move or start an attack.
			if (isBusy)
			{
				RefreshTarget();
				return;
			}
			// A pending move goes before targeting and ends once the walk clears currentPath.
			if (hasTargetPosition)
			{
				UpdateWalkingPath();
				if (currentPath == null)
				{
					hasTargetPosition = false;
				}
				return;
			}
			RefreshTarget();
			if (targetCharacter == null)
			{
				UpdateReturningToTargetPos();
				return;
			}
			UpdatePathForTarget();
			// The hero stops and attacks only when it is in range and standing on a path;
			// otherwise it keeps walking along any current path.
			if (targetCharacter != null && IsInInteractRange(targetCharacter) && IsOverAPath())
			{
				PlayAnimation(BaseAssetController.AnimationId.idle, null, null, maxMovementSpeedValue, false);
				currentPath = null;
				if (canAttack)
				{
					Attack();
				}
			}
			else if (currentPath != null)
			{
				UpdateWalkingPath();
			}
		}
	}

	protected override void RefreshTarget()
	{
		if (MiniGameManager.instance != null && !MiniGameManager.instance.hasStarted)
		{
			return;
		}
		// Throttles target checks: with a last update at 10.0 and an interval of 0.5, the checks
		// return early until the time reaches 10.5.
		if (lastTimeTargetUpdated + CHECK_TARGET_TIME_BETWEEN_UPDATES > MiniGameRealTime.instance.time)
		{
			return;
		}
		lastTimeTargetUpdated = MiniGameRealTime.instance.time;
		if (!isAbleToTarget)
		{
			targetCharacter = null;
			return;
		}
		if (targetCharacter != null)
		{
			UpdateCurrentTarget();
		}
		// Free slots are refilled after stale targets have been dropped.
		if (targetCharacters.Count < attackerSlots)
		{
			SearchForTarget();
		}
	}

	/// <summary>
	/// Walks back to front so RemoveTarget does not shift entries that have not been checked yet. A
	/// target is dropped when it cannot be targeted, is out of interact range, or cannot be
	/// reached.
	/// </summary>
	protected override void UpdateCurrentTargetEscape()
	{
		for (int index = targetCharacters.Count - 1; index >= 0; index--)
		{
			bool keepTarget = true;
			if (!CanTarget(targetCharacters[index]))
			{
				keepTarget = false;
			}
			else if (!IsInInteractRange(targetCharacters[index]))
			{
				keepTarget = false;
			}
			else if (!CanReachTarget(targetCharacters[index]))
			{
				keepTarget = false;
			}
			if (!keepTarget)
			{
				RemoveTarget(index);
			}
		}
	}

	protected override void UpdateCurrentTargetArena()
	{
		for (int index = targetCharacters.Count - 1; index >= 0; index--)
		{
			bool keepTarget = true;
			if (!CanTarget(targetCharacters[index]))
			{
				keepTarget = false;
			}
			else
			{
				// In the arena, a target that is not attacking this hero only needs to stay
				// visible. An attacker that cannot reach this hero is kept only by a melee hero
				// whose path ends near it.
				bool isAttacker = IsCharacterAnAttacker(targetCharacters[index]);
				if (!isAttacker && !IsInVisibilityRange(targetCharacters[index]))
				{
					keepTarget = false;
				}
				else if (isAttacker && !targetCharacters[index].IsInInteractRange(this))
				{
					if (attackType != AttackType.MELEE || currentPath == null || currentPath.Count == 0)
					{
						keepTarget = false;
					}
					else
					{
						float sqrDistance = (targetCharacters[index].centerPosition2D - currentPath[currentPath.Count - 1]).sqrMagnitude;
						// Example: radii 0.5 and 0.5 give a reach of 1.2, so the path end must be
						// within a squared distance of 1.44 of the target's center.
						float reach = (entityRadius + targetCharacters[index].entityRadius) * 1.2f;
						keepTarget = sqrDistance <= reach * reach;
					}
				}
			}
			if (!keepTarget)
			{
				RemoveTarget(index);
			}
		}
	}

	protected override void SearchForTargetEscape()
	{
		if (targetCharacters.Count >= attackerSlots)
		{
			return;
		}
		Dictionary<CharacterEntity, float> scores = new Dictionary<CharacterEntity, float>();
		List<CharacterEntity> candidates = new List<CharacterEntity>();
		if (rangeDetector != null && rangeDetector.entitiesInRange != null && rangeDetector.entitiesInRange.Count > 0)
		{
			foreach (Entity item in rangeDetector.entitiesInRange)
			{
				EnemyEntity enemyEntity = item as EnemyEntity;
				float score = 0f;
				if (enemyEntity == null)
				{
					continue;
				}
				if (!CanTarget(enemyEntity))
				{
					continue;
				}
				if (!IsAdversary(enemyEntity))
				{
					continue;
				}
				if (!CanReachTarget(enemyEntity))
				{
					continue;
				}
				// Enemies already attacking this hero and in range rank above all others. Example
				// with autoplay: such an attacker 3 units away scores 10000 − 9 = 9991, while a
				// non-attacker 1 unit away scores −1.
				if (IsCharacterAnAttacker(enemyEntity) && enemyEntity.IsInInteractRange(this))
				{
					score += 10000f;
				}
				// With autoplay, nearer enemies score higher; without it, enemies further along
				// their walk score higher.
				if (isAutoPlayEnabled)
				{
					score -= (enemyEntity.position2D - position2D).sqrMagnitude;
				}
				else
				{
					score += enemyEntity.walkModule.progressPercentage;
				}
				scores.Add(enemyEntity, score);
				candidates.Add(enemyEntity);
			}
		}
		// Sorts by descending score; CompareTo gives a negative, zero or positive result, with zero
		// for equal scores.
		candidates.Sort((CharacterEntity a, CharacterEntity b) => scores[b].CompareTo(scores[a]));
		// Fills only the free slots, in score order, and skips enemies that are already targets.
		for (int i = 0; i < candidates.Count; i++)
		{
			if (targetCharacters.Count >= attackerSlots)
			{
				break;
			}
			if (!targetCharacters.Contains(candidates[i]))
			{
				AddTarget(candidates[i]);
			}
		}
	}

	public override void SearchForTargetArena()
	{
		SearchForTargetEscape();
	}
}
