/*
 * Targets only characters that are attacking self and within interact range, and keeps the chosen
 * target while it stays valid. SearchForTarget fills an empty target, and UpdateCurrentTarget
 * clears it as soon as any condition fails.
 */
namespace Behaviours.TargetBehaviour
{
	public class NormalTargetBehaviourComponent : BaseTargetBehaviourComponent
	{
		public NormalTargetBehaviourComponent(CharacterEntity entity) : base(entity) {}
		public override void SearchForTarget()
		{
			if(!self.isAbleToTarget)
			{
				return;
			}

			// A held target is never replaced here; it must first be cleared by
			// UpdateCurrentTarget.
			if(self.targetCharacter != null)
			{
				return;
			}

			if(!self.IsOnMap(35.0f))
			{ // we can see ranged heroes
				return;
			}

			// The first qualifying attacker in list order wins; there is no scoring or distance
			// comparison.
			foreach(var ent in self.attackerCharacters)
			{
				if(ent == null)
					continue;

				if(ent.deadFlag)
					continue;

				if(ent.isUntargetable)
					continue;

				if(ent is DroneEntity)
					continue;

				// Heroes with hasTargetPosition set are skipped here and also dropped in
				// UpdateCurrentTarget.
				HeroEntity hero = ent as HeroEntity;
				if(hero != null && hero.hasTargetPosition)
					continue;

				if(!self.IsInInteractRange(ent))
					continue;

				self.targetCharacter = ent;
				break;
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

			if(self.targetCharacter.isUntargetable)
			{
				self.targetCharacter = null;
				return;
			}

			if(self.targetCharacter.deadFlag)
			{
				self.targetCharacter = null;
				return;
			}

			if(!self.IsOnMap(35.0f))
			{
				self.targetCharacter = null;
				return;
			}

			HeroEntity hero = self.targetCharacter as HeroEntity;
			if(hero != null && hero.hasTargetPosition)
			{
				self.targetCharacter = null;
				return;
			}

			if(!self.IsInInteractRange(self.targetCharacter))
			{
				self.targetCharacter = null;
				return;
			}

			// Once the target stops being one of self's attackers, it is released.
			if(!self.IsCharacterAnAttacker(self.targetCharacter))
			{
				self.targetCharacter = null;
				return;
			}
		}
	}
}
