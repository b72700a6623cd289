/*
 * Spawns quantity copies of the enemy named by the effect's spawnId, placed around a spawn point
 * chosen from the skill's scope. Each copy takes the owner enemy's mission wave and subwave. It
 * also takes either the owner's walk path and travelled distance or, for RANDOM_AREA scopes, the
 * path chosen by that scope. EntityFactory builds each enemy and passes it to the base class
 * callback.
 */
using System;
using UnityEngine;

public class CreateEnemyEntityEffectSkillComponent : CreateEntityEffectSkillComponent {
    /// <summary>
    /// Radius given to VectorUtils.CircularPosition when offsetting each copy from the spawn point.
    /// </summary>
    const float radius = 20;

    EnemyEntity _enemyEntityParent;

    /// <summary>
    /// Cached cast of the skill owner; it logs and returns null when the owner is not an
    /// EnemyEntity, and CreateEntity reads wave ids and the walk module from it.
    /// </summary>
    EnemyEntity enemyEntityParent {
        get {
            if(!(skill.interacterEntity is EnemyEntity)) {
                Log.Error("ERROR: SKILL OWNER IS NOT AN ENEMY ENTITY!");
                return null;
            }

            if (_enemyEntityParent == null) {
                _enemyEntityParent = skill.interacterEntity as EnemyEntity;
            }

            return _enemyEntityParent;
        }
    }

	EnemyDM _enemyDM;
	/// <summary>
	/// Looked up once by entityId in ClientDataModel.current.enemiesDM and reused for every copy.
	/// </summary>
	EnemyDM enemyDM {
        get {
			if(_enemyDM == null) {
				_enemyDM = ClientDataModel.current.enemiesDM[entityId];
			}

			return _enemyDM;
        }
    }

	/// <summary>
	/// Scopes are checked in order: no scope uses the owner enemy's position, mouse-position scope
	/// reads skillParams, self scope the owner's position, area scope its center; any other scope
	/// logs and yields Vector2.zero.
	/// </summary>
	Vector2 spawnPoint {
		get {
            if(skill.scope == null) {
                return enemyEntityParent.position2D;
            }
            if(skill.scope is MousePositionScopeSkillComponent) {
                return skill.skillParams.GetPosition();
			}
            if(skill.scope is SelfScopeSkillComponent) {
                return skill.interacterEntity.position2D;
			}
            var areaScope = skill.scope as AreaScopeSkillComponent;
            if(areaScope != null) {
				return areaScope.center;
			}

            Log.Error("CreateSpawnEntityEffectSkillComponent: non compatible scope (implement {0}!)", skill.datamodel.scope.skillScopeType);
			return Vector2.zero;
		}
	}

	protected override void CreateEntity(int index, Action<CharacterEntity> cb){

		var createParams = new EntityFactory.CreateEnemyParams ();
		createParams.enemyDM = enemyDM;
		createParams.level = DisposableSingleton<MiniGameManager>.instance.MissionLevel;
		createParams.isFirstOfSubwave = false;
		createParams.retreatTimer = -1f;
		createParams.missionWaveId = enemyEntityParent.missionWaveId;
		createParams.missionSubWaveId = enemyEntityParent.missionSubWaveId; 
        createParams.createdFromSkill = true;
         
        // Relies on Skill.AttachScopeComponent having attached a
        // RandomPositionAreaScopeSkillComponent for RANDOM_AREA data.
        if (skill.datamodel.scope != null && skill.datamodel.scope.skillScopeType == SkillScopeType.RANDOM_AREA) {
            var scope = skill.scope as RandomPositionAreaScopeSkillComponent;
            createParams.path = scope.pathResult.selectedPath;
            createParams.a_traveledDistance = scope.pathResult.traveledDistance;
        } else {
            createParams.path = enemyEntityParent.walkModule.path;
            createParams.a_traveledDistance = enemyEntityParent.walkModule.traveledDistance;
        }
		// The offset is computed from index, quantity, radius and 135, converted to 2D, then added
		// to spawnPoint.
		createParams.position2D = VectorUtils.GetPosition2D(VectorUtils.CircularPosition(index, quantity, radius, 135f)) + spawnPoint;

		// Without a factory the callback never fires, so this copy is not added to the base class
		// list.
		if(DisposableSingleton<EntityFactory>.instance == null) {
			return;
		}

        DisposableSingleton<EntityFactory>.instance.CreateEnemy(createParams, (e) => { cb(e); });
	}

}
