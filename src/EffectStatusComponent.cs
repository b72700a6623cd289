using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a status does to the character carrying it. Init prepares it, Execute starts the effect and
/// shows the status's target art, and destroying it (the status ending) undoes the effect; when the
/// character has no other status of the same kind left, OnNoStatusEffect follows.
/// </summary>
public abstract class EffectStatusComponent : MonoBehaviour
{
	public Status status;

	/// <summary>
	/// The art shown on the character while the status lasts; null until it has loaded.
	/// </summary>
	protected GameObject targetEffectStatusObject;

	private bool effectEnded;

	/// <summary>
	/// The character, kept from Init: when the status's object is destroyed, the Status beside this
	/// component may be gone before this component's OnDestroy undoes the effect.
	/// </summary>
	private CharacterEntity target;

	public CharacterEntity characterEntity
	{
		get
		{
			if (target == null && status != null)
			{
				target = status.targetEntity as CharacterEntity;
			}
			return target;
		}
	}

	public virtual void Init()
	{
		effectEnded = false;
		target = status != null ? status.targetEntity as CharacterEntity : null;
	}

	public virtual void Execute()
	{
		AssetDefDM asset = status.datamodel.effect.asset;
		if (asset == null || string.IsNullOrEmpty(asset.targetAssetName))
		{
			return;
		}

		AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams
		{
			assetName = asset.targetAssetName,
			bundleId = asset.targetBundleId,
			parent = transform,
			usePrefabTransform = true,
			timeForSelfDestruct = -1
		}, proxy =>
		{
			if (this == null)
			{
				return;
			}
			targetEffectStatusObject = proxy.Prefab;
		});
	}

	/// <summary>
	/// Called once the last status of this kind on the character has ended.
	/// </summary>
	protected virtual void OnNoStatusEffect()
	{
		Log.Debug(this, "No {0} left on {1}", GetType().Name, characterEntity.name);
	}

	protected virtual void OnDestroy()
	{
		if (effectEnded)
		{
			return;
		}
		effectEnded = true;

		if (characterEntity != null && GetStatusesOfSameType<Type>(GetType()).Count == 0)
		{
			OnNoStatusEffect();
		}
	}

	/// <summary>
	/// The effect components of the given kind on the character's other statuses.
	/// </summary>
	protected List<EffectStatusComponent> GetStatusesOfSameType<T>(T effectComponentType) where T : Type
	{
		List<EffectStatusComponent> result = new List<EffectStatusComponent>();
		CharacterEntity character = characterEntity;
		if (character == null || character.statusList == null)
		{
			return result;
		}

		foreach (Status other in character.statusList)
		{
			if (other == null || other == status)
			{
				continue;
			}

			foreach (EffectStatusComponent component in other.GetComponents<EffectStatusComponent>())
			{
				if (component != this && effectComponentType.IsInstanceOfType(component))
				{
					result.Add(component);
				}
			}
		}
		return result;
	}
}
