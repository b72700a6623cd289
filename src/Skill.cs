/*
 * Builds a skill on its GameObject from a SkillDM. Init attaches one effect component per effect
 * entry, plus a trigger, an optional scope and an apply method. Each is chosen by a switch on a
 * data type and given a back reference to this Skill. Execute fires the skill only through a
 * ManualTriggerSkillComponent. Every attach step reads datamodel, so use Init(SkillDM) or set
 * datamodel before Init().
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class Skill : MonoBehaviour {

	public InteracterEntity interacterEntity;
	public IInteracterDM interacterDM;

	public List<EffectSkillComponent> effectList;
	public TriggerSkillComponent trigger;
	public ScopeSkillComponent scope;
	public ApplyMethodComponent applyMethod;

	/// <summary>
	/// Not serialized by Unity, so it must be assigned through Init(SkillDM) after the component
	/// exists.
	/// </summary>
	[NonSerialized] public SkillDM datamodel;
    public SkillParams skillParams;
    /// <summary>
    /// Used in team checks; ApplyStatusEffectSkillComponent falls back to interacterEntity's team
    /// when this is NONE.
    /// </summary>
    public Entity.TEAM casterTeam;

	/// <summary>
	/// Null when there is no trigger or it is of another type.
	/// </summary>
	public ManualTriggerSkillComponent manualTrigger
	{
		get
		{
			return trigger is ManualTriggerSkillComponent ? trigger as ManualTriggerSkillComponent: null;
		}
	}



	public void Execute()
	{
        // ONHIT, HP_BASED, TIME_BASED and ONBATTLE skills get other trigger components and cannot
        // be fired here; the warning includes the scope type only when scope data exists.
        if(manualTrigger == null) {
			Log.Warning("THERE IS NOT A MANUAL TRIGGER IN THIS SKILL, CAN NOT EXCECUTE. SkillId: {0}, scopeId: {1}, scopeType", 
				datamodel.id, datamodel.skillScopeId, datamodel.scope != null ? (object)datamodel.scope.skillScopeType : null);
            return;
        }
		manualTrigger.Execute();
	}

    public void Init(SkillDM a_skillDM) {
        datamodel = a_skillDM;
		Init();
	}

	/// <summary>
	/// Each call adds new components, so calling Init again attaches another set and the fields
	/// here point only to the newest.
	/// </summary>
	public void Init() {
		effectList = AttachEffectsComponents();
		trigger = AttachTriggerComponent();
		scope = AttachScopeComponent();
		applyMethod = AttachApplyMethodComponent();
	}

	private List<EffectSkillComponent> AttachEffectsComponents() {
		List<EffectSkillComponent> result = new List<EffectSkillComponent>();
		foreach(EffectDM effectDM in datamodel.effectList) {
			EffectSkillComponent effect = null;
			switch (effectDM.effectType) {
				case EffectType.HEAL:
					effect = gameObject.AddComponent<HealEffectSkillComponent>() as EffectSkillComponent;
					break;
				case EffectType.ATTACK:
                    effect = gameObject.AddComponent<AttackEffectSkillComponent>() as EffectSkillComponent;
					break;
				case EffectType.APPLY_STATUS:
					effect = gameObject.AddComponent<ApplyStatusEffectSkillComponent>() as EffectSkillComponent;
					break;
                case EffectType.APPLY_STATUS_ON_LOCATION:
                    effect = gameObject.AddComponent<ApplyStatusOnLocationEffectSkillComponent>() as EffectSkillComponent;
                    break;
				case EffectType.DASH:
					effect = gameObject.AddComponent<DashEffectSkillComponent>() as EffectSkillComponent;
					break;
				case EffectType.FLY_ATTACK:
					effect = gameObject.AddComponent<FlyAttackEffectSkillComponent>() as EffectSkillComponent;
					break;
				case EffectType.TYPE_ATTACK:
                    effect = gameObject.AddComponent<TypeAttackEffectSkillComponent>() as EffectSkillComponent;
					break;
				case EffectType.TRIGGERED_TYPE_ATTACK:
					effect = gameObject.AddComponent<TriggeredTypeAttackEffectSkillComponent>() as EffectSkillComponent;
					break;
				case EffectType.TRIGGERED_CREATE_SPAWN_ENTITY:
					effect = gameObject.AddComponent<TriggeredCreateSpawnEntity>() as EffectSkillComponent;
					break;
				case EffectType.TRIGGERED_TYPE_APPLY_STATUS:
					effect = gameObject.AddComponent<TriggeredApplyStatusEffectSkillComponent>() as EffectSkillComponent;
					break;
				case EffectType.MODIFY_MINIGAME_VALUE:
					effect = gameObject.AddComponent<ModifyMinigameValueEffectSkillComponent>() as EffectSkillComponent;
					break;
				case EffectType.MODIFY_SKILL_ENERGY:
					effect = gameObject.AddComponent<ModifySkillEnergyEffectSkillComponent>() as EffectSkillComponent;
					break;
				case EffectType.CREATE_SPAWN_ENTITY:
					effect = gameObject.AddComponent<CreateSpawnEntityEffectSkillComponent>() as EffectSkillComponent;
					break;
            case EffectType.CREATE_ENEMY_ENTITY:
                    effect = gameObject.AddComponent<CreateEnemyEntityEffectSkillComponent>() as EffectSkillComponent;
                break;
				case EffectType.DRONE_ENTITY:
					effect = gameObject.AddComponent<DroneEntityEffectSkillComponent>() as EffectSkillComponent;
					break;
				default:
					// Types without a component are logged and skipped, so effectList can hold
					// fewer entries than the data.
					Log.Warning(this, "Creating skill effect without skillEffectComponent because is not defined: {0}.{1} -> {2}", datamodel.id, effectDM.id, effectDM.effectType.ToString());
					continue;
			}

            if(effect == null)
                continue;

			result.Add(effect);
			// skill and effectDatamodel are set before Init so they are in place when the effect
			// initializes.
			effect.skill = this;
			effect.effectDatamodel = effectDM;
			effect.Init();
		}
		return result;
	}

	/// <summary>
	/// BEGIN_MISSION, END_MISSION and ONSPAWN reuse ManualTriggerSkillComponent, so such skills can
	/// be fired through Execute.
	/// </summary>
	private TriggerSkillComponent AttachTriggerComponent() {
		TriggerSkillComponent result = null;

		switch (datamodel.trigger.skillTriggerType) {

			case SkillTriggerType.ONHIT:
                    result = (TriggerSkillComponent)gameObject.AddComponent<OnHitTriggerSkillComponent>();
                    result.skill = this;
				break;

			case SkillTriggerType.MANUAL:
                    result = (TriggerSkillComponent)gameObject.AddComponent<ManualTriggerSkillComponent>();
                    result.skill = this;
				break;
            case SkillTriggerType.BEGIN_MISSION:
                    result = (TriggerSkillComponent)gameObject.AddComponent<ManualTriggerSkillComponent>();
                    result.skill = this;
                break;
            case SkillTriggerType.END_MISSION:
                    result = (TriggerSkillComponent)gameObject.AddComponent<ManualTriggerSkillComponent>();
                    result.skill = this;
                break;
            case SkillTriggerType.HP_BASED:
                    result = (TriggerSkillComponent)gameObject.AddComponent<HpBasedTriggerSkillComponent>();
                    result.skill = this;
                break;
            case SkillTriggerType.TIME_BASED:
                    result =(TriggerSkillComponent)gameObject.AddComponent<TimeBasedTriggerSkillComponent>();
                    result.skill = this;
                break;
			case SkillTriggerType.ONSPAWN:
				result = (TriggerSkillComponent)gameObject.AddComponent<ManualTriggerSkillComponent>();
				result.skill = this;
				break;
			case SkillTriggerType.ONBATTLE:
				result = (TriggerSkillComponent)gameObject.AddComponent<OnBattleTriggerSkillComponent>();
				result.skill = this;
				break;
			default:
				// An unknown trigger type leaves trigger null, and manualTrigger returns null too.
				Log.Warning("Trying to set an skill type not defined. Found: {0}", datamodel.trigger.skillTriggerType.ToString());
				break;
		}

		if (result == null) {
			return null;
		}

		result.Init();
		return result;
	}

	private ScopeSkillComponent AttachScopeComponent() {
		ScopeSkillComponent result = null;

		// Skills without scope data get no scope component; several effects check for this before
		// reading scope fields.
		if(datamodel.scope == null)
			return null;

		switch (datamodel.scope.skillScopeType) {

			case SkillScopeType.RANGE:
                result = (ScopeSkillComponent)gameObject.AddComponent<RangeScopeSkillComponent>();
				break;

			case SkillScopeType.LAST:
                result = (ScopeSkillComponent)gameObject.AddComponent<LastScopeSkillComponent>();
				break;
			case SkillScopeType.SPLASH:
                result = (ScopeSkillComponent)gameObject.AddComponent<SplashScopeSkillComponent>();
				break;
			case SkillScopeType.SELF:
                result = (ScopeSkillComponent)gameObject.AddComponent<SelfScopeSkillComponent>();
				break;
			case SkillScopeType.WEAKEST:
                result = (ScopeSkillComponent)gameObject.AddComponent<WeakestScopeSkillComponent>();
				break;
			case SkillScopeType.CONE:
				result = (ScopeSkillComponent)gameObject.AddComponent<ConeScopeSkillComponent>();
				break;
			case SkillScopeType.AREA:
				result = (ScopeSkillComponent)gameObject.AddComponent<AreaScopeSkillComponent>();
				break;
			case SkillScopeType.TARGET_EXPLOSION:
				result = (ScopeSkillComponent)gameObject.AddComponent<TargetExplosionScopeSkillComponent>();
				break;
			case SkillScopeType.MOUSE_POS_EXPLOSION:
				result = (ScopeSkillComponent)gameObject.AddComponent<MousePositionExplosionScopeSkillComponent>();
				break;
			case SkillScopeType.TRIGGERED_ON_HIT_AREA:
				// Shares AreaScopeSkillComponent with AREA, so code testing for that type treats
				// both alike.
				result = (ScopeSkillComponent)gameObject.AddComponent<AreaScopeSkillComponent>();
				break;
			case SkillScopeType.GLOBAL:
				result = (ScopeSkillComponent)gameObject.AddComponent<GlobalScopeSkillComponent>();
				break;
			case SkillScopeType.MOUSE_POS:
				result = (ScopeSkillComponent)gameObject.AddComponent<MousePositionScopeSkillComponent>();
				break;
			case SkillScopeType.RANDOM_AREA:
				result = (ScopeSkillComponent)gameObject.AddComponent<RandomPositionAreaScopeSkillComponent>();
				break;
			default:
				// Unlisted scope types leave scope null, which
				// CreateEnemyEntityEffectSkillComponent's spawnPoint treats as the owner's
				// position.
				break;
		}

		if (result == null) {
			return null;
		}

		result.skill = this;
		result.Init();
		return result;
	}

	private ApplyMethodComponent AttachApplyMethodComponent() {
		ApplyMethodComponent result = null;
		// Any method other than DOUBLE_TAP, including unknown values, gets instant application.
		switch (datamodel.skillApplyMethod) {
			case SkillApplyMethod.INSTANT:
				result = gameObject.AddComponent<InstantApplyMethodComponent>() as ApplyMethodComponent;
				break;
			case SkillApplyMethod.DOUBLE_TAP:
				result = gameObject.AddComponent<DoubleTapApplyMethodComponent>() as ApplyMethodComponent;
				break;
			default:
                result = gameObject.AddComponent<InstantApplyMethodComponent>() as ApplyMethodComponent;
				break;
		}

		if (result == null)
			return null;

		result.skill = this;
		result.Init();
		return result;
	}

    /// <summary>
    /// Only hero skills are supported; others are logged and ignored, and the reduction goes to
    /// UIManager together with the amount type.
    /// </summary>
    public void ApplyCooldownReduction(float seconds, AmountType amountType) { 
        if (!(interacterEntity is HeroEntity))
        {
            Log.Error("TRYING TO APPLY COOLDOWN REDUCTION TO A NON HERO SKILL");
            return;
        }

        HeroEntity heroEntity = interacterEntity as HeroEntity;
        DisposableSingleton<UIManager>.instance.ApplyCooldownReduction(heroEntity, seconds, amountType);
    }

}
