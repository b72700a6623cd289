/*
 * Pathfinding enemy that chases and shoots its target but flees once attackers have stayed within
 * its detection range for a configured time. Each update first decides whether to run away, then
 * refreshes either the chase path or the escape path, then attacks, runs along the path or idles.
 * Escape aims away from the attackers' average position, probes four perpendicular directions with
 * raycasts against collision objects, and paths toward the one with the most clear space; reaching
 * it ends the escape.
 */
using UnityEngine;
using BridaFen.Common.Singleton;
using System.Collections.Generic;

public class SniperPathfinderWalkBehaviour : PathfinderWalkBehaviour
{
	private float maxShootingRange;

	private bool needsToRunAway = false;
	private bool hasRunAwayPosition = false;
	/// <summary>
	/// The run-away timer counts from this time, so it restarts whenever no attacker is close.
	/// </summary>
	private float lastTimeNotBeingAttacked = 0f;

	public SniperPathfinderWalkBehaviour(EnemyEntity _self, float _maxShootingRange) : base(_self)
	{
		maxShootingRange = _maxShootingRange;
	}

	public override void UpdateBehaviour()
	{
		if (!needsToRunAway)
		{
			bool isBeingAttacked = false;
			foreach (var character in self.attackerCharacters)
			{
				// Squared distances are compared against the squared detection range, avoiding a
				// square root.
				float distance = (character.centerPosition2D - self.centerPosition2D).sqrMagnitude;
				if (distance <= (self.detectionRange * self.detectionRange))
				{
					isBeingAttacked = true;
				}
			}
			if (!isBeingAttacked)
			{
				lastTimeNotBeingAttacked = Singleton<MiniGameRealTime>.instance.time;
			}

			// E.g. with a configured 3 seconds and attackers in range since time 10, running away
			// starts after time 13.
			if (lastTimeNotBeingAttacked + ClientDataModel.current.generalConfigDM.arenaSniperSecsBeforeRunAway < Singleton<MiniGameRealTime>.instance.time)
			{
				needsToRunAway = true;
				hasRunAwayPosition = false;
				// Dropping the chase path lets the escape logic build a fresh one.
				currentPath = null;
			}
		}

		if (!needsToRunAway)
		{
			UpdatePath();
		}
		else
		{
			UpdateEscapePath();
		}

		// Never attacks while running away, so fleeing takes priority over shooting.
		if (self.targetCharacter != null && self.IsInInteractRange(self.targetCharacter) && !needsToRunAway && DisposableSingleton<InputManager>.instance.CollidesWithPathColliders(self.position2D))
		{
			if (self.canAttack)
			{
				self.Attack();
			}
			else
			{
				self.PlayAnimation(BaseAssetController.AnimationId.idle);
			}
		}
		else if (currentPath != null)
		{
			self.PlayAnimation(BaseAssetController.AnimationId.run);
			self.UpdateWalking(true);
		}
		else
		{
			self.PlayAnimation(BaseAssetController.AnimationId.idle);
		}
	}

	private void GetEscapeDestination()
	{
		// Used alone when nobody attacks, or as a small random jitter on the away direction.
		Vector2 escapeDir = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		if (self.attackerCharacters.Count > 0)
		{
			Vector2 attackersPosition = Vector2.zero;
			float inv = 1f / self.attackerCharacters.Count;
			foreach (var character in self.attackerCharacters)
			{
				attackersPosition += character.position2D * inv;
			}
			if (attackersPosition != self.position2D)
			{
				Vector2 dirToAttackers = attackersPosition - self.position2D;
				Vector2 normalized = dirToAttackers.normalized;
				// Points away from the attackers' average position, nudged by a quarter of the
				// random vector.
				escapeDir = -normalized + escapeDir * 0.25f;
			}
		}
		escapeDir.Normalize();

		float dir = Random.value < 0.5f ? 1f : -1f;
		// Perpendicular to escapeDir on a random side; candidates are tried ahead, both sides,
		// then backwards.
		Vector2 vec1 = new Vector2(dir * escapeDir.y, -dir * escapeDir.x);
		List<Vector2> candidates = new List<Vector2>();
		candidates.Add(escapeDir);
		candidates.Add(vec1);
		candidates.Add(-vec1);
		candidates.Add(-escapeDir);

		float maxEscapeDistance = -1f;
		// Flee distance is capped by the shooting range and by how far the configured run-away
		// duration lets the enemy move.
		float runDistance = Mathf.Min(maxShootingRange, ClientDataModel.current.generalConfigDM.arenaSniperRunAwayDurationSecs * self.movementSpeed);
		Vector2 escapeDirection = Vector2.zero;
		for (int i = 0; i < candidates.Count; i++)
		{
			float escapeDistance = GetEscapeDistance(candidates[i]);
			if (maxEscapeDistance < escapeDistance)
			{
				maxEscapeDistance = escapeDistance;
				escapeDirection = candidates[i];
			}
			// Stops at the first candidate with clear space beyond runDistance and clamps the
			// distance to it.
			if (maxEscapeDistance > runDistance)
			{
				maxEscapeDistance = runDistance;
				break;
			}
		}

		float margin = 10f;
		// Stays 10 units short of the obstacle, e.g. 30 units clear gives a 20-unit run; otherwise
		// hasRunAwayPosition stays false and another destination is tried next update.
		if (maxEscapeDistance > margin)
		{
			float distToRun = maxEscapeDistance - margin;
			Vector2 destinationPos = self.position2D + escapeDirection * distToRun;
			SetPath(destinationPos);
			if (currentPath != null)
			{
				hasRunAwayPosition = true;
			}
		}
	}

	private float GetEscapeDistance(Vector2 dir)
	{
		int layer_mask = LayerMask.GetMask("CollisionObjects");
		RaycastHit2D hit = Physics2D.Raycast(self.position2D, dir, float.MaxValue, layer_mask);
		// Distance from the enemy to where the ray first hits a collision object.
		return (hit.point - self.position2D).magnitude;
	}

	private void UpdateEscapePath()
	{
		//Dont update path too often
		if (lastPathUpdateTime + TIME_BETWEEN_PATH_UPDATES_SECS > Singleton<MiniGameRealTime>.instance.time)
			return;
		lastPathUpdateTime = Singleton<MiniGameRealTime>.instance.time;

		if (!hasRunAwayPosition)
		{
			GetEscapeDestination();
		}
		else
		{
			//Recalculate path immediatly
			if (currentPath != null && currentPath.Count == 0)
			{
				currentPath = null;
			}
			//Reached running away destination
			if (currentPath == null)
			{
				// A null or empty path ends the escape, resumes chasing and restarts the run-away
				// timer.
				needsToRunAway = false;
				hasRunAwayPosition = false;
				lastTimeNotBeingAttacked = Singleton<MiniGameRealTime>.instance.time;
			}
		}
	}
}
