/*
 * Spawns one summoned entity per index around a point chosen from the skill's scope, and passes
 * each finished spawn to the caller's callback. CreateEntity picks the route: double-tap skills go
 * through a one-second wait before the shared spawn coroutine runs. The coroutine looks up the
 * spawn data, copies caster info and level into the factory parameters, and may play a halo effect
 * first. It then asks EntityFactory to build the spawn and pins it to its guard point.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;


public class CreateSpawnEntityEffectSkillComponent : CreateEntityEffectSkillComponent {

	/// <summary>
	/// Default spread radius, used when the effect data has fewer than three amounts.
	/// </summary>
	const float radius = 20f;

	/// <summary>
	/// Centre of the spawn ring: mouse-click position, the caster's own position, or the area
	/// centre, depending on the scope type; any other scope logs an error and falls back to the
	/// origin.
	/// </summary>
	private Vector2 spawnPoint {
		get {
			if (skill.scope is MousePositionScopeSkillComponent) {
				return skill.skillParams.GetPosition();
			} else if (skill.scope is SelfScopeSkillComponent) {
				return skill.interacterEntity.position2D;
			} else if (skill.scope is AreaScopeSkillComponent) {
				return (skill.scope as AreaScopeSkillComponent).center;
			} else {
				Log.Error("CreateSpawnEntityEffectSkillComponent: non compatible scope (implement!)");
				return Vector2.zero;
			}
		}
	}

	protected override void CreateEntity (int index, System.Action<CharacterEntity> cb)
	{
		// Double-tap skills get the delayed path; every other apply method spawns at once.
		if (skill.datamodel.skillApplyMethod == SkillApplyMethod.DOUBLE_TAP) {
			StartCoroutine(CreateEntityWITHDELAYHACK(index, cb));
		}
		else {
			StartCoroutine(CreateSpawnMethod(index, cb));
		}
	}

	private IEnumerator CreateEntityWITHDELAYHACK(int index, System.Action<CharacterEntity> cb) {
		// Pauses one second through MiniGameRealTime before handing off to the normal spawn
		// coroutine.
		yield return StartCoroutine(MiniGameRealTime.instance.Wait(1f));
		StartCoroutine(CreateSpawnMethod(index, cb));
	}

	private IEnumerator CreateSpawnMethod(int index, System.Action<CharacterEntity> cb) {
		// The third amount, when present, overrides the radius: two amounts gives 20, while three
		// amounts with a third value of 5 gives 5.
		float localRadius = effectDatamodel.amountList.Count < 3 ? radius : effectDatamodel.amountList[2].value;
		// The offset from the ring centre comes from VectorUtils.CircularPosition using this
		// index, the quantity, the radius and 135f.
		Vector2 guardPoint = spawnPoint + VectorUtils.GetPosition2D(VectorUtils.CircularPosition(index, quantity, localRadius, 135f));

		var spawnParams = new EntityFactory.CreateSpawnParams();
		spawnParams.spawnDM = ClientDataModel.current.spawnsDM.TryGetValue(entityId);

		// An unknown entityId stops this index only; cb is never called for it.
		if (spawnParams.spawnDM == null) {
			Log.Error("Unable to spawn entityId: {0}. Not found in SpawnsDM.", entityId);
			yield break;
		}

		SetCasterSpawnParamsFromSkill(spawnParams);
		var hero = spawnParams.casterEntityReference as HeroEntity;
		// Only hero casters pass on their champion level; towers, enemies and others spawn at
		// level 1.
		int level = hero != null ? hero.championInstance.level : 1;
		spawnParams.level = level;

		spawnParams.position2D = guardPoint;
		spawnParams.lifeTimeSeconds = effectDatamodel.secondAmount.value;

		bool waiting = false;
		if (DisposableSingleton<EntityFactory>.instance == null) {
			yield break;
		}
		// The halo is skipped for triggered spawns and for consumable casters; otherwise creation
		// waits until the halo callback clears the flag.
		if (effectDatamodel.effectType != EffectType.TRIGGERED_CREATE_SPAWN_ENTITY
			&& spawnParams.casterEntityType != EntityType.Consumable) {
			waiting = true;
			DisposableSingleton<EntityFactory>.instance.CreateHaloEffect(guardPoint, EntityFactory.EFFECT_TYPE.SPAWN_UPGRADE, () => waiting = false);
		}

		while (waiting) {
			yield return null;
		}

		DisposableSingleton<EntityFactory>.instance.CreateSpawn(spawnParams, (SpawnEntity spawn) => {
			// The guard position is set before cb runs, so the caller already sees the spawn
			// anchored to its ring slot.
			spawn.SetGuardPosition(guardPoint);
			cb(spawn);
		});
	}

	/// <summary>
	/// Fills in caster type, data and reference from the skill's interacter; an unmatched
	/// interacter type leaves them unset.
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
