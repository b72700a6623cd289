/*
 * Spawns the visual effect for a status on a character. The owner must set characterEntity,
 * statusSpecialEffect and effectType before Unity calls Start. Start leads through Init to
 * InstantiatePrefab, which reads specialEffectPrefab once and hands it to AssetFactory with this
 * transform as parent. The prefab comes from the fields on StatusFactory.instance. It is chosen by
 * status kind, by the enemy's size, and, for the three aura kinds, by whether the effect emits the
 * aura or receives it.
 */
using UnityEngine;
using BridaFen.Common.Singleton;

public class StatusSpecialEffectBehaviour : MonoBehaviour
{
    #region Non-public members
    private CharacterEntity _characterEntity;
    private EnemyEntity _enemyEntity;

    /// <summary>
    /// Picks the visual family. Prefabs exist for AURA_ARMOR, AURA_DAMAGE, AURA_SPEED, BOUNTY, DOT
    /// and DOT2.
    /// </summary>
    private StatusSpecialEffect _statusSpecialEffect;
    private EffectType _effectType;
    #endregion

    #region Public properties
    /// <summary>
    /// This is the only stored character reference; enemyEntity is derived from it on each read.
    /// </summary>
    public CharacterEntity characterEntity { get { return _characterEntity; } set { _characterEntity = value; } }
    /// <summary>
    /// Null for a character that is not an EnemyEntity, and the prefab lookup treats that case as
    /// small.
    /// </summary>
    public EnemyEntity enemyEntity { get { return _characterEntity as EnemyEntity; } }

    public StatusSpecialEffect statusSpecialEffect { get { return _statusSpecialEffect; } set { _statusSpecialEffect = value; } }
    /// <summary>
    /// Only the aura kinds read this: APPLY_STATUS_IN_RANGE_STATUS picks the emitter prefab, and
    /// any other value picks the receiver.
    /// </summary>
    public EffectType effectType { get { return _effectType; } set { _effectType = value; } }
    #endregion

    #region Private properties
    /// <summary>
    /// Resolves the prefab in two steps, kind and then size. For example, AURA_SPEED on a MEDIUM
    /// enemy with a non-emitting effectType returns auraSpeedMediumReceiverSpecialEffectPrefab,
    /// while the same on a non-enemy character returns the Small receiver.
    /// </summary>
    private GameObject specialEffectPrefab
    {
        get
        {
            if (statusSpecialEffect == StatusSpecialEffect.AURA_ARMOR)
            {
                // Non-enemies share the Small prefabs with SMALL enemies.
                if (enemyEntity == null)
                {
                    return effectType == EffectType.APPLY_STATUS_IN_RANGE_STATUS ? StatusFactory.instance.auraArmorSmallEmitterSpecialEffectPrefab :
                                                                                   StatusFactory.instance.auraArmorSmallReceiverSpecialEffectPrefab;
                }
                else if (enemyEntity.enemyDM.size == Size.SMALL)
                {
                    return effectType == EffectType.APPLY_STATUS_IN_RANGE_STATUS ? StatusFactory.instance.auraArmorSmallEmitterSpecialEffectPrefab :
                                                                                   StatusFactory.instance.auraArmorSmallReceiverSpecialEffectPrefab;
                }
                else if (enemyEntity.enemyDM.size == Size.MEDIUM)
                {
                    return effectType == EffectType.APPLY_STATUS_IN_RANGE_STATUS ? StatusFactory.instance.auraArmorMediumEmitterSpecialEffectPrefab :
                                                                                   StatusFactory.instance.auraArmorMediumReceiverSpecialEffectPrefab;
                }
                else if (enemyEntity.enemyDM.size == Size.LARGE)
                {
                    return effectType == EffectType.APPLY_STATUS_IN_RANGE_STATUS ? StatusFactory.instance.auraArmorLargeEmitterSpecialEffectPrefab :
                                                                                   StatusFactory.instance.auraArmorLargeReceiverSpecialEffectPrefab;
                }
            }
            else if (statusSpecialEffect == StatusSpecialEffect.AURA_DAMAGE)
            {
                // Damage auras follow the same size and emitter rules as the armor branch.
                if (enemyEntity == null)
                {
                    return effectType == EffectType.APPLY_STATUS_IN_RANGE_STATUS ? StatusFactory.instance.auraDamageSmallEmitterSpecialEffectPrefab :
                                                                                   StatusFactory.instance.auraDamageSmallReceiverSpecialEffectPrefab;
                }
                else if (enemyEntity.enemyDM.size == Size.SMALL)
                {
                    return effectType == EffectType.APPLY_STATUS_IN_RANGE_STATUS ? StatusFactory.instance.auraDamageSmallEmitterSpecialEffectPrefab :
                                                                                   StatusFactory.instance.auraDamageSmallReceiverSpecialEffectPrefab;
                }
                else if (enemyEntity.enemyDM.size == Size.MEDIUM)
                {
                    return effectType == EffectType.APPLY_STATUS_IN_RANGE_STATUS ? StatusFactory.instance.auraDamageMediumEmitterSpecialEffectPrefab :
                                                                                   StatusFactory.instance.auraDamageMediumReceiverSpecialEffectPrefab;
                }
                else if (enemyEntity.enemyDM.size == Size.LARGE)
                {
                    return effectType == EffectType.APPLY_STATUS_IN_RANGE_STATUS ? StatusFactory.instance.auraDamageLargeEmitterSpecialEffectPrefab :
                                                                                   StatusFactory.instance.auraDamageLargeReceiverSpecialEffectPrefab;
                }
            }
            else if (statusSpecialEffect == StatusSpecialEffect.AURA_SPEED)
            {
                // Speed auras follow the same size and emitter rules as the armor branch.
                if (enemyEntity == null)
                {
                    return effectType == EffectType.APPLY_STATUS_IN_RANGE_STATUS ? StatusFactory.instance.auraSpeedSmallEmitterSpecialEffectPrefab :
                                                                                   StatusFactory.instance.auraSpeedSmallReceiverSpecialEffectPrefab;
                }
                else if (enemyEntity.enemyDM.size == Size.SMALL)
                {
                    return effectType == EffectType.APPLY_STATUS_IN_RANGE_STATUS ? StatusFactory.instance.auraSpeedSmallEmitterSpecialEffectPrefab :
                                                                                   StatusFactory.instance.auraSpeedSmallReceiverSpecialEffectPrefab;
                }
                else if (enemyEntity.enemyDM.size == Size.MEDIUM)
                {
                    return effectType == EffectType.APPLY_STATUS_IN_RANGE_STATUS ? StatusFactory.instance.auraSpeedMediumEmitterSpecialEffectPrefab :
                                                                                   StatusFactory.instance.auraSpeedMediumReceiverSpecialEffectPrefab;
                }
                else if (enemyEntity.enemyDM.size == Size.LARGE)
                {
                    return effectType == EffectType.APPLY_STATUS_IN_RANGE_STATUS ? StatusFactory.instance.auraSpeedLargeEmitterSpecialEffectPrefab :
                                                                                   StatusFactory.instance.auraSpeedLargeReceiverSpecialEffectPrefab;
                }
            }
            else if (statusSpecialEffect == StatusSpecialEffect.BOUNTY)
				return StatusFactory.instance.bountySpecialEffectPrefab;
            else if (statusSpecialEffect == StatusSpecialEffect.DOT)
            {
                // DOT and DOT2 vary only by size and ignore effectType, and BOUNTY above uses one
                // prefab for every size.
                if (enemyEntity == null) return StatusFactory.instance.dotSmallSpecialEffectPrefab;
                else if (enemyEntity.enemyDM.size == Size.SMALL)
                    return StatusFactory.instance.dotSmallSpecialEffectPrefab;
                else if (enemyEntity.enemyDM.size == Size.MEDIUM)
                    return StatusFactory.instance.dotMediumSpecialEffectPrefab;
                else if (enemyEntity.enemyDM.size == Size.LARGE)
                    return StatusFactory.instance.dotLargeSpecialEffectPrefab;
            }
            else if (statusSpecialEffect == StatusSpecialEffect.DOT2)
            {
                if (enemyEntity == null) return StatusFactory.instance.dot2SmallSpecialEffectPrefab;
                else if (enemyEntity.enemyDM.size == Size.SMALL)
                    return StatusFactory.instance.dot2SmallSpecialEffectPrefab;
                else if (enemyEntity.enemyDM.size == Size.MEDIUM)
                    return StatusFactory.instance.dot2MediumSpecialEffectPrefab;
                else if (enemyEntity.enemyDM.size == Size.LARGE)
                    return StatusFactory.instance.dot2LargeSpecialEffectPrefab;
            }

		    // Reached for any other kind, or for an enemy whose size is not SMALL, MEDIUM or
		    // LARGE.
		    return null;
        }
    }
    #endregion

    #region Initialization and destroy system
    void Start ()
    {
		// Init is virtual, so a subclass override can replace or extend the prefab spawn.
		Init();
	}

	protected virtual void Init()
    {
        InstantiatePrefab();
    }
    #endregion

    #region Utilities
    void InstantiatePrefab()
    {
        // The prefab is resolved at this moment, so later changes to statusSpecialEffect,
        // effectType or the character do not alter the spawned effect.
        AssetFactory.instance.LoadAsset(
            new AssetFactory.AssetFactoryParams {
                prefabGameObject = specialEffectPrefab,
                parent = transform,
                timeForSelfDestruct = -1f
            }
        );
    }
    #endregion

}
