/*
 * Base class for a skill effect: team-based targeting rules, the default execution pipeline and
 * helpers that subclasses override or call. PreExcecute plays the init visuals and start sound;
 * Excecute then plays the fire sound, attaches the self prefab and loads the location prefab, and
 * only in that load callback runs the scope. ExcecuteScope picks, by scope type and effect type,
 * whether to call ExcecuteScopeTarget once with null, call it for each entity in the scope, or
 * call ExcecuteScopeType. Subclasses put their per-target work in ExcecuteScopeTarget and signal
 * the end through NotifyExecutionCompleted, which invokes onExecuted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;


public class EffectSkillComponent : SkillComponent {
	
	/// <summary>
	/// Excluded from Unity serialization, so it has to be assigned in code before any execute
	/// method runs.
	/// </summary>
	[System.NonSerialized]public EffectDM effectDatamodel;

	private Vector3 targetPos;

	/// <summary>
	/// Completion listener; invoked with this component by NotifyExecutionCompleted, and skipped
	/// when null.
	/// </summary>
	public System.Action<EffectSkillComponent> onExecuted = null;
	
	/// <summary>
	/// DEFAULT defers to the default scope; any other combination returns false.
	/// </summary>
	public static bool CanApplyEffectToTarget(SkillScopeTeam scopeTeam, Entity.TEAM applierTeam, Entity.TEAM targetTeam, SkillScopeTeam defaultScope) {
		bool result = false;
		// OPPOSITE_TEAM only matches a PLAYER/ENEMY pair in either direction, so two entities of
		// the same team, or any other team value, get false.
		if ((scopeTeam == SkillScopeTeam.DEFAULT && defaultScope == SkillScopeTeam.OPPOSITE_TEAM) || 
		    scopeTeam == SkillScopeTeam.OPPOSITE_TEAM) {
			result = (applierTeam == Entity.TEAM.PLAYER && targetTeam == Entity.TEAM.ENEMY ||
			          applierTeam == Entity.TEAM.ENEMY && targetTeam == Entity.TEAM.PLAYER);
		} else if ((scopeTeam == SkillScopeTeam.DEFAULT && defaultScope == SkillScopeTeam.SELF_TEAM) || 
		           scopeTeam == SkillScopeTeam.SELF_TEAM) {
			// SELF_TEAM is plain team equality, so an entity can always target its own team,
			// including itself.
			result = applierTeam == targetTeam;
		} else if ((scopeTeam == SkillScopeTeam.DEFAULT && defaultScope == SkillScopeTeam.ALL) || 
		           scopeTeam == SkillScopeTeam.ALL) {
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Picks the default scope from the sign of the effect: QUANTITY above 0 or PERCENTAGE above 1
	/// is treated as friendly, QUANTITY below 0 or PERCENTAGE below 1 as hostile. A quantity of
	/// exactly 0, a percentage of exactly 1, or any other amount type returns false. For example,
	/// PERCENTAGE 0.8 resolves against OPPOSITE_TEAM.
	/// </summary>
	public static bool CanApplyEffectToTarget(SkillScopeTeam scopeTeam, Entity.TEAM applierTeam, Entity.TEAM targetTeam, AmountDM amount) {
		if ((amount.amountType == AmountType.QUANTITY && amount.value > 0) ||
		    (amount.amountType == AmountType.PERCENTAGE && amount.value > 1)) {
			return CanApplyEffectToTarget(scopeTeam, applierTeam, targetTeam, SkillScopeTeam.SELF_TEAM);
		} else if ((amount.amountType == AmountType.QUANTITY && amount.value < 0) ||
		           (amount.amountType == AmountType.PERCENTAGE && amount.value < 1)) {
			return CanApplyEffectToTarget(scopeTeam, applierTeam, targetTeam, SkillScopeTeam.OPPOSITE_TEAM);
		}
		
		return false;
	}

	/// <summary>
	/// Returns true when a character target dodges: a roll above the hit chance from the effect's
	/// accuracy counts as an evade and is reported to the character. Non-character targets never
	/// dodge.
	/// </summary>
	protected bool TryAvoidSkillEffect(Entity targetEntity) {
		CharacterEntity character = targetEntity as CharacterEntity;
		if (character != null) {
			float rnd1 = Random.value;
			float rnd2 = InteracterEntity.GetHitChance(effectDatamodel.accuracy, character);
			if (rnd1 > rnd2) {
				character.ManageEvadedAttack(skill.interacterEntity);
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// A null entry is logged but still returned; an index outside the list throws.
	/// </summary>
	protected StatusDM GetStatusByIndex(int index) {
		if (effectDatamodel.statusList[index] == null) {
			Log.Error("ERROR: STATUS INDEX {0} IS NULL", index);
		}
		return effectDatamodel.statusList[index];
	}

    private IEnumerator ExecuteScopeForGlobalSkill(AnimDurationGetter animData) {
        // -1 marks a duration not yet known, so the coroutine polls each frame until the getter
        // has measured the animation.
        while(animData.TotalAnimDuration == -1f) {
            yield return null;
        }

        float animDuration = animData.TotalAnimDuration;
        // The scope is applied only after the global effect's animation has finished playing.
        yield return StartCoroutine(MiniGameRealTime.instance.Wait(animDuration));

        ExcecuteScope();
    }

	public virtual void Excecute() {
		PlayEffectSound();
		CreateSelfPrefab();
		// Scope execution waits for the location prefab callback, which also runs immediately with
		// null when there is no location asset.
		CreateLocationPrefab((PrefabProxy prefabProxy) => {
            bool canExecuteScope = true;
            // Only global scopes whose prefab has an AnimDurationGetter are deferred; every other
            // case runs the scope at once.
            if (skill.scope is GlobalScopeSkillComponent) {
                if (prefabProxy != null && prefabProxy.Prefab != null) {
                    var animDuration = prefabProxy.Prefab.GetComponent<AnimDurationGetter>();
                    if (animDuration != null) {
                        canExecuteScope = false;
                        StartCoroutine(ExecuteScopeForGlobalSkill(animDuration));
                    }
                }
            }

            if (canExecuteScope) {
                ExcecuteScope();
            }

            // Runs right after scope handling starts, so when the global scope is deferred,
            // listeners hear of completion before the scope is actually applied.
            NotifyExecutionCompleted();
		});
	}

	private void PlayEffectSound() {
		PlaySoundAsset(SoundAssetStart.ON_FIRE);
	}

	public void PlaySoundAsset(SoundAssetStart s) {
		if(effectDatamodel.asset == null) return;
		// Plays every sound asset whose start trigger matches, so several can play for one event.
		foreach(SoundAssetDM adm in effectDatamodel.asset.soundAssetList) {
			if(adm.soundAssetStart == s) {				
				BridaFen.Common.Singleton.Singleton<AudioFactory>.instance.LoadAndPLayAudio(adm);
			}
		}
	}

	protected virtual void CreateSelfPrefab() {
		// Each link down to the caster's particle container is checked, and the self effect is
		// skipped if any of them is missing.
		if (effectDatamodel.asset != null && !string.IsNullOrEmpty(effectDatamodel.asset.selfAssetName) && 
		    skill != null &&
		    skill.interacterEntity != null &&
		    skill.interacterEntity.entityPrefabBehaviour != null &&
		    skill.interacterEntity.entityPrefabBehaviour.particlesContainer != null) {
			BridaFen.Common.Singleton.Singleton<AssetFactory>.instance.LoadAsset(new AssetFactory.AssetFactoryParams() {
				assetName = effectDatamodel.asset.selfAssetName,
				bundleId = effectDatamodel.asset.selfBundleId,
				parent = skill.interacterEntity.entityPrefabBehaviour.particlesContainer.transform,
				usePrefabTransform = true
			});
		}
	}

	/// <summary>
	/// Loads the location asset under the mission's particle container and always calls cb, with
	/// the loaded proxy or with null when the effect has no location asset.
	/// </summary>
	protected virtual void CreateLocationPrefab(System.Action<PrefabProxy> cb) {
		if(effectDatamodel.asset != null && !string.IsNullOrEmpty(effectDatamodel.asset.locationAssetName)) {
			BridaFen.Common.Singleton.Singleton<AssetFactory>.instance.LoadAsset(new AssetFactory.AssetFactoryParams() {
				assetName = effectDatamodel.asset.locationAssetName,
				bundleId = effectDatamodel.asset.locationBundleId,
				parent = DisposableSingleton<MissionController>.instance.particlesContainer,
				usePrefabTransform = true
			}, (PrefabProxy prefabProxy) => {
				var assetObject = prefabProxy.gameObject;
				// The position is chosen by priority: mouse scope, area centre, world origin for
				// global scope, caster for self scope, then skill parameters, and last the
				// caster's target character. If none applies, only a warning is logged and the
				// prefab stays where it loaded.
				if (skill.scope is MousePositionScopeSkillComponent) {
					MousePositionScopeSkillComponent scopeComp = skill.scope as MousePositionScopeSkillComponent;
					assetObject.transform.position = scopeComp.center;
				} else if (skill.scope is AreaScopeSkillComponent) {
					AreaScopeSkillComponent scopeComp = skill.scope as AreaScopeSkillComponent;
					assetObject.transform.position = VectorUtils.GetEntityPosition3D(scopeComp.center);
				} else if (skill.scope is GlobalScopeSkillComponent) {
                    assetObject.transform.position = Vector3.zero;
                } else if (skill.scope is SelfScopeSkillComponent) {
                    assetObject.transform.position = VectorUtils.GetEntityPosition3D(skill.interacterEntity.position2D);
                } else if (skill.skillParams != null) {
					assetObject.transform.position = VectorUtils.GetEntityPosition3D(skill.skillParams.GetPosition());
				} else if (skill.interacterEntity != null && skill.interacterEntity.targetCharacter != null) {
                    assetObject.transform.position = skill.interacterEntity.targetCharacter.transform.position;
				} else {
					Log.Warning("TARGET CHARACTER NOT FOUND ...");
				}
				cb(prefabProxy);
			});
		} else {
			cb(null);
		}
	}

	public void PreExcecute() {
		CreateInitPrefab();
		PlayOnStartSound();
	}

	private void PlayOnStartSound() {
		PlaySoundAsset(SoundAssetStart.ON_START);
	}

	protected void CreateInitPrefab() {
		if(effectDatamodel.asset != null && !string.IsNullOrEmpty(effectDatamodel.asset.initAssetName) && 
		   skill != null &&
		   skill.interacterEntity != null &&
		   skill.interacterEntity.entityPrefabBehaviour != null &&
		   skill.interacterEntity.entityPrefabBehaviour.particlesContainer != null) {
			BridaFen.Common.Singleton.Singleton<AssetFactory>.instance.LoadAsset(new AssetFactory.AssetFactoryParams() {
				assetName = effectDatamodel.asset.initAssetName,
				bundleId = effectDatamodel.asset.initBundleId,
				parent = skill.interacterEntity.entityPrefabBehaviour.particlesContainer.transform,
				usePrefabTransform = true
			});
		}
	}

	protected void ExcecuteScope() {
		// Skills without a scope definition, and all energy-modifying effects, run the target hook
		// once with a null entity.
		if(skill.datamodel.scope == null) {
			ExcecuteScopeTarget(null);
			return;
		}

		if (effectDatamodel.effectType == EffectType.MODIFY_SKILL_ENERGY) {
			ExcecuteScopeTarget(null);
			return;
		}

		switch(skill.datamodel.scope.skillScopeType) {
			// Soft-currency and experience scope types do nothing here.
			case SkillScopeType.MINIGAME_VALUE_SOFT_CURRENCY:
				break;
			case SkillScopeType.TARGET_EXPLOSION:
			case SkillScopeType.MINIGAME_VALUE_CREDITS:
			case SkillScopeType.MINIGAME_VALUE_LIVES:
			case SkillScopeType.MINIGAME_VALUE_ARENA_TIMER:
				// These scope types act on a value or location rather than on listed entities, so
				// the type-level hook is used.
				ExcecuteScopeType();
				break;
			case SkillScopeType.MOUSE_POS:
				ExcecuteScopeTarget(null);
				break;

			case SkillScopeType.MINIGAME_VALUE_EXP:
				break;

			default:
				// Status-on-location effects use the type-level hook whatever the scope type.
				if(effectDatamodel.effectType == EffectType.APPLY_STATUS_ON_LOCATION) {
					ExcecuteScopeType();
				} else {
					if (skill.datamodel.scope.skillScopeType == SkillScopeType.RANDOM_AREA) {
						// To avoid applying it entity by entity
						if (effectDatamodel.effectType == EffectType.CREATE_ENEMY_ENTITY || effectDatamodel.effectType == EffectType.CREATE_SPAWN_ENTITY) {
							ExcecuteScopeTarget(null);
							break;
						}
					}
					
					if (skill.scope == null || skill.scope.entityList == null) {
						Log.Warning("Skill scope or entitylist from skill scope are null. SkillId: {0}", skill.datamodel.id);
					} else {
						// Iterates the scope's current entity list, calling the per-target hook
						// once per entity; an empty list does nothing.
						foreach(var entity in skill.scope.entityList) {
							ExcecuteScopeTarget(entity);
						}
					}
				}
				break;
		}
	}

	/// <summary>
	/// Base per-target behaviour only attaches the target visual to the entity's particle
	/// container; a null entity gets no visual.
	/// </summary>
	public virtual void ExcecuteScopeTarget(Entity e) {
		if(effectDatamodel.asset != null && !string.IsNullOrEmpty(effectDatamodel.asset.targetAssetName) && e != null &&
		   e.entityPrefabBehaviour != null &&
		   e.entityPrefabBehaviour.particlesContainer != null) {
			BridaFen.Common.Singleton.Singleton<AssetFactory>.instance.LoadAsset(new AssetFactory.AssetFactoryParams() {
				assetName = effectDatamodel.asset.targetAssetName,
				bundleId = effectDatamodel.asset.targetBundleId,
				parent = e.entityPrefabBehaviour.particlesContainer.transform,
				usePrefabTransform = true
			});
		}
	}

	/// <summary>
	/// The float result is cast to int, which truncates toward zero, so 12.9 becomes 12 and -12.9
	/// becomes -12.
	/// </summary>
	protected int TransformValueUsingAmounts(int value) {
		float toTransform = value;
		toTransform = TransformValueUsingAmounts(toTransform);
		
		//least surprise is that a targetType.hp should end up with an int
		return (int) toTransform;
	}

	/// <summary>
	/// Applies the amounts in list order, adding quantities and multiplying by percentages, so
	/// order matters: 100 with +10 then ×1.5 gives 165, while ×1.5 then +10 gives 160. Amounts of
	/// any other type are skipped with a warning.
	/// </summary>
	protected float TransformValueUsingAmounts(float value) {
		foreach(var amount in effectDatamodel.amountList) {
			if(amount.amountType == AmountType.QUANTITY) {
				value += amount.value;
			} else if (amount.amountType == AmountType.PERCENTAGE) {
				value *= amount.value;
			} else {
				Log.Warning("WARNING: AMOUNT DEFINITION TYPE IS WAS SET TO NONE, NO VALUE CALCULATED");
			}
		}
		return value;
	}

	protected void NotifyExecutionCompleted() {
		if(onExecuted != null) {
			onExecuted(this);
		}
	}

	/// <summary>
	/// Empty hook for subclasses that change a scope value in place.
	/// </summary>
	public virtual void ExcecuteScopeValue(ref float value) {
		
	}
	
	/// <summary>
	/// Empty hook run by ExcecuteScope for value-type and location-type scopes.
	/// </summary>
	public virtual void ExcecuteScopeType() {

	}
}
