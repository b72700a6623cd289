/*
 * Releases a ring of drones for the caster hit by the scope, taking their count from the first
 * amount and their lifetime from the second. The drone level comes from a hero's champion level or
 * an enemy's level. The drones are created through EntityFactory with evenly spread angles. A
 * stacking timer counter is then created for the caster, and completion is reported once per
 * target.
 */
using UnityEngine;
using System.Collections;


public class DroneEntityEffectSkillComponent : EffectSkillComponent {

	public override void ExcecuteScopeTarget (Entity e)
	{
		Log.Debug("DroneEntityEffectSkillComponent:ExcecuteScopeTarget");

		AmountDM firstAmount = effectDatamodel.firstAmount;
		// Drones need a whole count, so any amount type other than QUANTITY ends the call without
		// notifying completion.
		if (firstAmount.amountType != AmountType.QUANTITY) {
			Log.Error("Amount should be quantity");
			return;
		}
		
		HeroEntity hero = e as HeroEntity;
		EnemyEntity enemy = e as EnemyEntity;
		CharacterEntity creatorEntity = e as CharacterEntity;
		if (creatorEntity == null) {
			Log.Error("Drone: caster entity is not character entity");
		}

		// Stays 0 when the target is neither a hero nor an enemy; the drones are still created.
		int level = 0;
		if(hero != null) {
			level = hero.championInstance.level;
		} else if (enemy != null) {
			level = enemy.level;
		} else {
			Log.Error("Drone: caster entity is not either enemy or hero");
		}

		// Rounds down, so a value of 3.9 creates 3 drones and anything below 1 creates none.
		int quantity = Mathf.FloorToInt(firstAmount.value);

		EntityFactory.CreateSpawnParams spawnParams = new EntityFactory.CreateSpawnParams();
		// Uses the dictionary indexer, so an unknown spawnId throws instead of being logged.
		spawnParams.spawnDM = ClientDataModel.current.spawnsDM[effectDatamodel.spawnId];
		spawnParams.level = level;
		spawnParams.lifeTimeSeconds = effectDatamodel.secondAmount.value;
		SetCasterSpawnParamsFromSkill(spawnParams);
		for (int i = 0; i < quantity; ++i) {
			// The same parameter object goes to every drone; the angle is in radians, so 4 drones
			// get 0, π/2, π and 3π/2.
			DisposableSingleton<EntityFactory>.instance.CreateDrone(spawnParams, (float) i / (float) quantity * 360f * Mathf.Deg2Rad, (DroneEntity d) => {
			});
		}

		base.ExcecuteScopeTarget(e);

		// The counter lasts as long as the drones' lifetime and stacks with existing counters on
		// the same entity.
		DisposableSingleton<SkillFactory>.instance.CreateCounterGameObject(creatorEntity, effectDatamodel.secondAmount.value,
		                                                                  SkillEffectTimerController.ConfigureType.Stack);
		NotifyExecutionCompleted();
	}

	/// <summary>
	/// Same caster mapping as the spawn effect: towers, heroes and enemies are recorded directly,
	/// and a casting spawn forwards its own original caster.
	/// </summary>
	private void SetCasterSpawnParamsFromSkill(EntityFactory.CreateSpawnParams spawnParams) {
		if (skill.interacterDM is TowerDM) {
			spawnParams.casterEntityType = EntityType.Tower;
			spawnParams.casterEntityDM = skill.interacterDM;
			spawnParams.casterEntityReference = skill.interacterEntity;
		}
		else if (skill.interacterDM is ChampionDM) {
			spawnParams.casterEntityType = EntityType.Hero;
			spawnParams.casterEntityDM = skill.interacterDM;
			spawnParams.casterEntityReference = skill.interacterEntity;
		}
		else if (skill.interacterDM is EnemyDM) {
			spawnParams.casterEntityType = EntityType.Enemy;
			spawnParams.casterEntityDM = skill.interacterDM;
			spawnParams.casterEntityReference = skill.interacterEntity;
		}
		else if (skill.interacterDM is SpawnEntityDM) {
			var spawn = skill.interacterEntity as SpawnEntity;
			spawnParams.casterEntityType = spawn.casterEntityType;
			spawnParams.casterEntityDM = spawn.casterEntityDM;
			spawnParams.casterEntityReference = spawn.casterEntityReference;
		}
	}
}
