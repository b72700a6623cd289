/*
 * Creates and removes Status components on game entities. AddStatus checks the status id against
 * ClientDataModel.current.statusesDM and may roll the target's dodge. It then builds a child
 * GameObject under the target through CreateStatus and CreateGameObject, initialises the Status
 * from its data model and appends it to the target's statusList. RemoveStatus undoes both halves:
 * the list entry and the GameObject. StatusSpecialEffectBehaviour reads the prefab fields to pick
 * a visual by status kind, enemy size and emitter or receiver role.
 */
using UnityEngine;
using System.Collections.Generic;
public class StatusFactory : DisposableSingleton<StatusFactory>
{
    #region Fields
    /// <summary>
    /// Emitter prefabs for each aura kind come in Small, Medium and Large sizes, and the receiver
    /// prefabs below follow the same grid.
    /// </summary>
    public GameObject auraDamageSmallEmitterSpecialEffectPrefab;
    public GameObject auraDamageMediumEmitterSpecialEffectPrefab;
    public GameObject auraDamageLargeEmitterSpecialEffectPrefab;

    public GameObject auraSpeedSmallEmitterSpecialEffectPrefab;
    public GameObject auraSpeedMediumEmitterSpecialEffectPrefab;
    public GameObject auraSpeedLargeEmitterSpecialEffectPrefab;

    public GameObject auraArmorSmallEmitterSpecialEffectPrefab;
    public GameObject auraArmorMediumEmitterSpecialEffectPrefab;
    public GameObject auraArmorLargeEmitterSpecialEffectPrefab;

    public GameObject auraDamageSmallReceiverSpecialEffectPrefab;
    public GameObject auraDamageMediumReceiverSpecialEffectPrefab;
    public GameObject auraDamageLargeReceiverSpecialEffectPrefab;

    public GameObject auraSpeedSmallReceiverSpecialEffectPrefab;
    public GameObject auraSpeedMediumReceiverSpecialEffectPrefab;
    public GameObject auraSpeedLargeReceiverSpecialEffectPrefab;

    public GameObject auraArmorSmallReceiverSpecialEffectPrefab;
    public GameObject auraArmorMediumReceiverSpecialEffectPrefab;
    public GameObject auraArmorLargeReceiverSpecialEffectPrefab;

    public GameObject bountySpecialEffectPrefab;

    public GameObject dotSmallSpecialEffectPrefab;
    public GameObject dotMediumSpecialEffectPrefab;
    public GameObject dotLargeSpecialEffectPrefab;

    public GameObject dot2SmallSpecialEffectPrefab;
    public GameObject dot2MediumSpecialEffectPrefab;
    public GameObject dot2LargeSpecialEffectPrefab;
    #endregion

    #region Auxiliar methods
    private Status CreateStatus(InteracterEntity c, string statusId, InteracterEntity caster = null, SkillDM skillReference = null)
    {
        // The child is named after statusId and placed at local position (0, distanceFromGround,
        // 0) under the target.
        Status status = CreateGameObject(c.transform, statusId, c.assetController.distanceFromGround).AddComponent<Status>();
        status.targetEntity = c;

        // Without a caster, applier and applierDM stay unset.
        if (caster != null)
        {
            status.applier = caster;
            status.applierDM = caster.interacterDM;
        }

        return status;
    }

    private GameObject CreateGameObject(Transform parent, string name, float height)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(0, height, 0);
        obj.transform.localRotation = Quaternion.identity;
        return obj;
    }
    #endregion

    #region Main methods
    public Status AddStatus(InteracterEntity c, string statusId, InteracterEntity caster = null)
    {
        if(!ClientDataModel.current.statusesDM.ContainsKey(statusId))
        {
            Log.Error("ERROR: STATUSID NOT FOUND:{0}", statusId);
            return null;
        }

        // The dodge roll happens only when a caster on another team targets a CharacterEntity, so
        // statuses with no caster, such as those from StatusOnMapActivator, are never dodged.
        // Random.value lies in [0, 1], so with dodge 0.25 a roll of 0.1 evades: ManageEvadedAttack
        // runs and null is returned.
        if(caster != null && c.team != caster.team)
        {
            CharacterEntity characterEntity = c as CharacterEntity;
            if(characterEntity != null)
            {
                if(characterEntity.dodge > 0f)
                {
                    if(Random.value < characterEntity.dodge)
                    {
                        characterEntity.ManageEvadedAttack(caster);
                        return null;
                    }
                }
            }
        }

        Status status = CreateStatus(c, statusId, caster, null);
        status.Init(ClientDataModel.current.statusesDM[statusId]);

        c.statusList.Add(status);
        return status;
    }

    public void RemoveStatus(InteracterEntity c, Status status)
    {
        // A null status is ignored, so callers can pass on the null that a dodged AddStatus
        // returned. Otherwise the status leaves the list and its GameObject is destroyed.
        if (status != null)
        {
            c.statusList.Remove(status);
        }

        if (status != null && status.gameObject != null)
        {
            GameObject.Destroy(status.gameObject);
        }
    }

    private void RemoveStatusById(InteracterEntity c, string statusId)
    {
        // Removes only the first status whose data model id matches.
        Status status = c.statusList.Find((Status w)=>{return w.datamodel.id == statusId;});
        if(status != null)
        {
            RemoveStatus(c, status);
        }
    }
    #endregion
}
