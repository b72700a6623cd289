/*
 * Decides whether a status effect may land on an entity, and for each target adds every listed
 * status through the StatusFactory singleton. CanApplyStatusEffectToTarget maps each EffectType to
 * a required team relation, either a fixed SkillScopeTeam or the effect's first amount. For some
 * types it also requires the target to be a CharacterEntity. ExcecuteScopeTarget runs that check
 * for each status in the effect data and lets the target try to avoid it. It then calls the base
 * implementation and NotifyExecutionCompleted.
 */
using UnityEngine;

public sealed class ApplyStatusEffectSkillComponent : EffectSkillComponent {
	 
    /// <summary>
    /// The team test is delegated to CanApplyEffectToTarget with the skill's scope team, the
    /// applier's and target's teams, and the relation this effect type needs; result starts false.
    /// </summary>
    public static bool CanApplyStatusEffectToTarget(Entity.TEAM applierTeam, Entity target, SkillScopeTeam skillScopeTeam, EffectDM effectDM) {
        bool result = false;

        switch (effectDM.effectType) {
			case EffectType.DASH_STATUS:
				// Combined with &&, so a non-character target fails before the team check is even
				// evaluated.
				result = target as CharacterEntity != null;
				result = result && 
					CanApplyEffectToTarget(skillScopeTeam, applierTeam,
						target.team, SkillScopeTeam.SELF_TEAM);
				break;
			case EffectType.DEATH_MARK_DOT_STATUS:
				result = target as CharacterEntity != null;
				result = result && 
					CanApplyEffectToTarget(skillScopeTeam, applierTeam,
						target.team, SkillScopeTeam.ALL);
				break;
			case EffectType.DOT_STATUS:
				result = target as CharacterEntity != null;
				result = result && 
					CanApplyEffectToTarget(skillScopeTeam, applierTeam,
						target.team, SkillScopeTeam.OPPOSITE_TEAM);
				break;
			case EffectType.FROZEN_STATUS:
				result = CanApplyEffectToTarget(skillScopeTeam, applierTeam,
                    		target.team, SkillScopeTeam.OPPOSITE_TEAM);
				break;
			case EffectType.STUN_STATUS:
				result = CanApplyEffectToTarget(skillScopeTeam, applierTeam,
							target.team, SkillScopeTeam.OPPOSITE_TEAM);
				break;
			case EffectType.MOVEMENT_SPEED_STATUS:
				result = target as CharacterEntity != null;
				// For stat modifiers the fourth argument is the effect's first amount rather than
				// a fixed team, so the allowed side depends on the configured amount.
				result = result && 
	                CanApplyEffectToTarget(skillScopeTeam, applierTeam,
	                    target.team, effectDM.firstAmount);
				break;
			case EffectType.ATTACK_SPEED_STATUS:
				result = CanApplyEffectToTarget(skillScopeTeam, applierTeam,
						target.team, effectDM.firstAmount);
				break;
            case EffectType.ATTACK_DAMAGE_STATUS:
                    result = CanApplyEffectToTarget(skillScopeTeam, applierTeam,
                        target.team, effectDM.firstAmount);
                break;
            case EffectType.ATTACK_RANGE_STATUS:
                    result = CanApplyEffectToTarget(skillScopeTeam, applierTeam,
                        target.team, effectDM.firstAmount);
                break;
            case EffectType.ENTITY_RADIUS_STATUS:
                    result = CanApplyEffectToTarget(skillScopeTeam, applierTeam,
                        target.team, SkillScopeTeam.SELF_TEAM);
                break;
			case EffectType.HP_MODIFY_STATUS:
				result = target as CharacterEntity != null;
				result = result &&
					CanApplyEffectToTarget(skillScopeTeam, applierTeam,
                    	target.team, effectDM.firstAmount);
				break;
			case EffectType.COIN_DROP_STATUS:
                    result = CanApplyEffectToTarget(skillScopeTeam, applierTeam,
                        target.team, SkillScopeTeam.OPPOSITE_TEAM);
				break;
			case EffectType.APPLY_STATUS_IN_RANGE_STATUS:
                    result = CanApplyEffectToTarget(skillScopeTeam, applierTeam,
                    	target.team, SkillScopeTeam.ALL);
                break;
            case EffectType.EXPLOSIVE_DEATH_STATUS:
                    result = CanApplyEffectToTarget(skillScopeTeam, applierTeam,
                        target.team, SkillScopeTeam.OPPOSITE_TEAM);
                break;
            case EffectType.DAMAGE_RECEIVED_FACTOR_STATUS:
                    // The check is negated here: this status lands exactly when the amount-based
                    // team check fails.
                    result = !CanApplyEffectToTarget(skillScopeTeam, applierTeam,
                        target.team, effectDM.firstAmount);
                break;
            case EffectType.INVINCIBLE_STATUS:
                    result = CanApplyEffectToTarget(skillScopeTeam, applierTeam,
                        target.team, SkillScopeTeam.SELF_TEAM);
                break;
            case EffectType.UNTARGETABLE_STATUS:
                    result = CanApplyEffectToTarget(skillScopeTeam, applierTeam,
                        target.team, SkillScopeTeam.SELF_TEAM);
                break;
            case EffectType.IGNORE_ENEMIES_STATUS:
                    result = CanApplyEffectToTarget(skillScopeTeam, applierTeam,
                        target.team, SkillScopeTeam.ALL);
                break;
			case EffectType.DEATH_MARK_COUNTDOWN_STATUS:
				result = target as CharacterEntity != null;
				result = result && 
					CanApplyEffectToTarget(skillScopeTeam, applierTeam,
						target.team, SkillScopeTeam.ALL);
				break;
			// Stance change only checks the target type; no team rule is applied.
			case EffectType.STANCE_CHANGE_STATUS:
				result = target as CharacterEntity != null;
				break;
            // Unknown types are logged and result stays false, so no status is added for them.
            default:
				Log.Error ("STATUS EFFECT TYPE NOT FOUND:{0}, Unable to apply status", effectDM.effectType);
				break;
		}
			
		return result;
    }

	public override void ExcecuteScopeTarget (Entity e)
	{
		if (e == null)
			return;
        // AddStatus takes an InteracterEntity, and the team check reads
        // skill.datamodel.scope.skillScopeTeam, so targets and skills lacking these are ignored.
        if (e as InteracterEntity == null)
            return;
		if (skill == null || skill.datamodel == null || skill.datamodel.scope == null)
			return;
		
		Entity.TEAM effectExecuter = skill.casterTeam;
        // Falls back to the owner's team when no caster team was set, e.g. casterTeam NONE with an
        // owner present uses the owner's team.
        if (effectExecuter == Entity.TEAM.NONE && skill.interacterEntity != null)
            effectExecuter = skill.interacterEntity.team;
        
		if (effectDatamodel.statusList != null) {
			foreach (StatusDM statusDM in effectDatamodel.statusList) {
				if (statusDM == null)
					continue;
			
			
                bool canApplyEffectToTarget = CanApplyStatusEffectToTarget(effectExecuter, e, skill.datamodel.scope.skillScopeTeam, statusDM.effect);

                // A successful avoid ends the whole call: remaining statuses are skipped and
                // neither the base method nor NotifyExecutionCompleted runs. Avoidance is asked
                // again for each applicable status, so a target gets one chance per status until
                // one succeeds.
                if (canApplyEffectToTarget && TryAvoidSkillEffect(e))
                {
                    return;
                }
				
                // AddStatus receives the status id and the skill owner; without a factory instance
                // the status is skipped silently.
                if (canApplyEffectToTarget && DisposableSingleton<StatusFactory>.instance != null)
                    DisposableSingleton<StatusFactory>.instance.AddStatus(e as InteracterEntity, statusDM.id, skill.interacterEntity);
			}	
		}

		base.ExcecuteScopeTarget (e);
		NotifyExecutionCompleted ();
	}

}
