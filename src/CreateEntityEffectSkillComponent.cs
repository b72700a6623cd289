/*
 * Base for effects that spawn entities. ExcecuteScopeTarget reads the first amount as a whole
 * count, asks the subclass's CreateEntity for each index and collects what the callbacks deliver,
 * then runs the base implementation. For hero owners it also asks SkillFactory for a stacking
 * counter sized by the second amount, and finally notifies completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class CreateEntityEffectSkillComponent : EffectSkillComponent {

    AmountDM _amountDM;
	/// <summary>
	/// Implementations receive index from 0 to quantity minus 1 and must pass the created character
	/// to cb.
	/// </summary>
	protected abstract void CreateEntity(int index, Action<CharacterEntity> cb);

	/// <summary>
	/// Filled by the callbacks and not cleared here, so it accumulates entities from every
	/// execution of this component.
	/// </summary>
	List<CharacterEntity> characterEntityList = new List<CharacterEntity>();

	protected string entityId {
		get {
			return effectDatamodel.spawnId;
		}
	}

    AmountDM amountDM {
        get {
            if (_amountDM == null) {
                _amountDM = effectDatamodel.firstAmount;
            }

            return _amountDM;
        }
    }

    protected int quantity {
        get {
            // The amount is floored, so 2.9 spawns 2 entities and any value below 1 spawns none.
            return Mathf.FloorToInt(amountDM.value);
        }
    }

	public override void ExcecuteScopeTarget (Entity e)
	{
		Log.Debug ("SpawnEntityEffectSkillComponent:ExcecuteScopeTarget");

		if (amountDM == null) {
			Log.Warning ("ERROR: NO AMOUNT DEFINED IN SKILL:{0}", skill.datamodel.id);
			return;
		}

        // A non-QUANTITY amount stops here before any entity is created or completion is notified.
        if (amountDM.amountType != AmountType.QUANTITY) {
			Log.Warning("ERROR: AMOUNT DEFINED IN SKILL:{0} MUST BE QUANTITY", skill.datamodel.id);
			return;
		}


		for (int i = 0; i < quantity; i++) {
			CreateEntity(i, (CharacterEntity c) => { 
				characterEntityList.Add(c); 
			});
		}
        
        base.ExcecuteScopeTarget(e);

        if (((skill.interacterEntity != null) && (skill.interacterEntity is HeroEntity)))
        {
            // secondAmount is read only when amountList has at least two entries; otherwise a
            // warning is logged and no counter is made.
            if (effectDatamodel.amountList.Count >= 2)
            {
                DisposableSingleton<SkillFactory>.instance.CreateCounterGameObject(skill.interacterEntity, effectDatamodel.secondAmount.value, SkillEffectTimerController.ConfigureType.Stack);
            }
            else
            {
                Log.Warning("CreateEntityEffectSkillComponent....WTF review...at least a second ammount is needed...skill id:" + skill.datamodel.id);
            }
        }

		NotifyExecutionCompleted ();
	}
}
