/*
 * Chooses an arena target by scoring every living, targetable, non-drone player-side character and
 * keeping the highest score. A new choice is made at most once every 0.3 seconds of mini-game
 * time. Between searches, UpdateCurrentTarget clears the target once it dies or becomes
 * untargetable, or once self can no longer target or fails IsOnMap(35).
 */
using BridaFen.Common.Singleton;
using UnityEngine;

namespace Behaviours.TargetBehaviour
{
	public class ArenaTargetBehaviourComponent : BaseTargetBehaviourComponent
	{
		// Must match same constant in ArenaBehaviourComponent
		private const float TIME_BETWEEN_TARGET_UPDATES_SECS = 0.3f;
		private float lastTimeTargetUpdated;

		public ArenaTargetBehaviourComponent(CharacterEntity entity) : base(entity)
		{
			self = entity;
		}
		public override void SearchForTarget()
		{
			// Throttle: this returns until 0.3 s have passed since the last search. The timestamp
			// is set before the eligibility checks, so a search that fails those checks still uses
			// up its slot.
			if(lastTimeTargetUpdated + TIME_BETWEEN_TARGET_UPDATES_SECS > MiniGameRealTime.instance.time)
			{
				return;
			}

			lastTimeTargetUpdated = MiniGameRealTime.instance.time;

			if(!self.isAbleToTarget)
			{
				return;
			}

			if(!self.IsOnMap(35.0f))
			{ // we can see ranged heroes
				return;
			}

			CharacterEntity pickedTarget = null;
			float pickedPriority = 0;

			foreach(CharacterEntity ent in EntityFactory.instance.playerSideCharacters)
			{
				if(ent == null)
					continue;

				if(ent.deadFlag)
					continue;

				if(ent.isUntargetable)
					continue;

				if(ent is DroneEntity)
					continue;

				float currentPriority = GetCharacterPriority(ent);
				// The first eligible character is always taken, even if its score is zero or
				// negative. If nobody qualifies, null is assigned below, which clears any existing
				// target.
				if(pickedTarget == null || currentPriority > pickedPriority)
				{
					pickedTarget = ent;
					pickedPriority = currentPriority;
				}
			}

			self.targetCharacter = pickedTarget;
		}

		protected float GetCharacterPriority(CharacterEntity character)
		{
			var priority = 0f;

			var minRange = 100f;
			var maxRange = 1280f;

			var distance = (character.position2D - self.position2D).magnitude;
			var rangePriorityMod = 1 / (minRange - maxRange);
			var c = -rangePriorityMod * maxRange;
			// The factor falls linearly from 1 at a distance of 100 or less to 0 at 1280, and goes
			// negative beyond that. For example, a distance of 690 gives (1280-690)/1180 = 0.5, so
			// the 90f term adds 45.
			var distancePriorityMod = distance > minRange ? rangePriorityMod * distance + c : 1f;

			if(self.targetCharacter == character)
			{
				priority += 40f * distancePriorityMod * distancePriorityMod * distancePriorityMod; // cities should be more reluctant of switching their target than mini bosses
			}

			priority += 90f * distancePriorityMod;
			priority += 60f * distancePriorityMod * distancePriorityMod / (1 + character.attackerCharacters.Count);
			priority += self.IsCharacterAnAttacker(character) ? 40f * distancePriorityMod : 0f;

			return priority;
		}

		public override void UpdateCurrentTarget()
		{
			if(self.targetCharacter == null)
			{
				return;
			}

			if(self.targetCharacter.deadFlag)
			{
				self.targetCharacter = null;
				return;
			}

			if(!self.isAbleToTarget)
			{
				self.targetCharacter = null;
				return;
			}

			if(self.targetCharacter.isUntargetable)
			{
				self.targetCharacter = null;
				return;
			}

			if(!self.IsOnMap(35.0f))
			{
				self.targetCharacter = null;
				return;
			}
		}
	}
}
