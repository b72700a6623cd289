/*
 * Runs one status on an entity. Init stores the data model and maps its effect type to an effect
 * component. The component is added and run only when the target is a CharacterEntity. A coroutine
 * then ends the status once its duration passes: it waits on MiniGameRealTime, then hands the
 * status to StatusFactory for removal, or destroys the object if the factory or target is gone.
 */
using System;
using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// A status on an entity, from the data model: who applied it, and the effect it has on the
/// character carrying it. It ends by itself when its duration is over (a negative duration lasts
/// until it is removed), and ending it undoes its effect.
/// </summary>
public class Status : MonoBehaviour
{
	/// <summary>
	/// Set this before Init, because Init checks its type to decide on the effect, and expiry needs
	/// it to be non-null.
	/// </summary>
	public InteracterEntity targetEntity;
	public InteracterEntity applier;
	public IInteracterDM applierDM;

	public StatusDM datamodel { get; private set; }

	public void Init(StatusDM statusDM)
	{
		datamodel = statusDM;

		Type effectComponentType = GetEffectComponentType(statusDM.effect.effectType);
		// An unmapped effect type only skips the effect; the expiry timer below still starts.
		if (effectComponentType == null)
		{
			Log.Warning("Status {0}: no effect for {1}", statusDM.id, statusDM.effect.effectType);
		}
		else if (targetEntity is CharacterEntity)
		{
			// The component reaches its status through this field, so the field is set before Init
			// and Execute run.
			EffectStatusComponent effectComponent = gameObject.AddComponent(effectComponentType) as EffectStatusComponent;
			effectComponent.status = this;
			effectComponent.Init();
			effectComponent.Execute();
		}

		// A zero duration still starts the timer and expires after a zero wait.
		if (statusDM.duration >= 0)
		{
			StartCoroutine(ExpireCoroutine(statusDM.duration));
		}
	}

	private IEnumerator ExpireCoroutine(float duration)
	{
		yield return StartCoroutine(Singleton<MiniGameRealTime>.instance.Wait(duration));

		StatusFactory statusFactory = DisposableSingleton<StatusFactory>.instance;
		// Without factory or target, the status destroys its own game object instead of being
		// removed.
		if (statusFactory != null && targetEntity != null)
		{
			statusFactory.RemoveStatus(targetEntity, this);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	private static Type GetEffectComponentType(EffectType effectType)
	{
		switch (effectType)
		{
		case EffectType.FROZEN_STATUS:
			return typeof(FrozenEffectStatusComponent);
		case EffectType.STUN_STATUS:
			return typeof(StunEffectStatusComponent);
		case EffectType.DOT_STATUS:
		// Each pair of cases here shares one component.
		case EffectType.DEATH_MARK_DOT_STATUS:
			return typeof(DotEffectStatusComponent);
		case EffectType.DASH_STATUS:
		case EffectType.MOVEMENT_SPEED_STATUS:
			return typeof(DashEffectStatusComponent);
		case EffectType.ATTACK_DAMAGE_STATUS:
			return typeof(AttackDamageEffectStatusComponent);
		case EffectType.ATTACK_SPEED_STATUS:
			return typeof(AttackSpeedEffectStatusComponent);
		case EffectType.ATTACK_RANGE_STATUS:
			return typeof(AttackRangeEffectStatusComponent);
		case EffectType.COIN_DROP_STATUS:
			return typeof(CoinDropEffectStatusComponent);
		case EffectType.DAMAGE_RECEIVED_FACTOR_STATUS:
			return typeof(DamageReceivedFactorEffectStatusComponent);
		case EffectType.APPLY_STATUS_IN_RANGE_STATUS:
			return typeof(ApplyStatusToAlliesInRangeEffectStatusComponent);
		case EffectType.UNTARGETABLE_STATUS:
			return typeof(UntargetableEffectStatusComponent);
		case EffectType.DEATH_MARK_COUNTDOWN_STATUS:
			return typeof(DeathMarkCountdownEffectStatusComponent);
		// Null makes Init log a warning and add no effect.
		default:
			return null;
		}
	}
}
