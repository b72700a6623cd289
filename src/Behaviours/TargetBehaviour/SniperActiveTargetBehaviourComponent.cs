/*
 * Sniper targeting that first looks among self's attackers for a valid one in visibility range. If
 * none is found, it falls back to the inherited search. UpdateCurrentTarget clears the target when
 * self can't target, when self fails IsOnMap(35), when the target becomes invalid or leaves
 * visibility range, or when it is not among the current attackers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Behaviours.TargetBehaviour
{
	public class SniperActiveTargetBehaviourComponent : SniperTargetBahaviourComponent
	{
		public SniperActiveTargetBehaviourComponent(CharacterEntity self) : base(self) {}

		public override void SearchForTarget()
		{
			if(self.targetCharacter != null)
			{
				return;
			}

			if(!self.isAbleToTarget)
			{
				return;
			}

			if(!self.IsOnMap(35.0f))
			{ // we can see ranged heroes
				return;
			}

			if(self.attackerCharacters != null && self.attackerCharacters.Count > 0)
			{
				// The first valid attacker in visibility range is taken, in list order.
				for(int i = 0; i < self.attackerCharacters.Count; i++)
				{
					if(!IsValidTarget(self.attackerCharacters[i]))
						continue;

					if(self.IsInVisibilityRange(self.attackerCharacters[i]))
					{
						self.targetCharacter = self.attackerCharacters[i];
						break;
					}
				}
			}

			if(self.targetCharacter == null)
			{
				// base handles default targeting if no valid attacker is found
				base.SearchForTarget();
			}
		}

		public override void UpdateCurrentTarget()
		{
			if(self.targetCharacter == null)
			{
				return;
			}

			if(!self.isAbleToTarget)
			{
				self.targetCharacter = null;
				return;
			}

			if(!self.IsOnMap(35.0f))
			{
				self.targetCharacter = null;
				return;
			}

			if(!IsValidTarget(self.targetCharacter))
			{
				self.targetCharacter = null;
				return;
			}

			if(!self.IsInVisibilityRange(self.targetCharacter))
			{
				self.targetCharacter = null;
				return;
			}

			// Visibility was already checked above, so this effectively requires that the target
			// be one of the attackers. When self has no attackers, a target found by the base
			// search is kept.
			if(self.attackerCharacters != null && self.attackerCharacters.Count > 0)
			{
				List<CharacterEntity> inVisibilityRange =
					self.attackerCharacters.Where(w => self.IsInVisibilityRange(w)).ToList();
				if(!inVisibilityRange.Contains(self.targetCharacter))
				{
					self.targetCharacter = null;
					return;
				}
			}
		}
	}
}
