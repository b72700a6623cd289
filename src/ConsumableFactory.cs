using UnityEngine;
using System;
using System.Collections.Generic;

public class ConsumableFactory : DisposableSingleton<ConsumableFactory>
{
    List<Skill> activeConsumableList = new List<Skill>();
    List<Skill> passiveConsumableList = new List<Skill>();
    public ConsumableFactory()
    {
    }
    public Skill CreateConsumable(ConsumableDM datamodel)
    {
        // Each object is named from the id plus the current list count, so two consumables with id
        // "x" become "x [0]" and "x [1]".
        var go = new GameObject(string.Format("{0} [{1}]", datamodel.id, activeConsumableList.Count));
        // Parenting under the singleton at the local origin keeps every created object grouped
        // beneath the factory.
        go.transform.parent = this.transform;
        go.transform.localPosition = Vector3.zero;
        Skill skill = SkillFactory.instance.AttachSkill(go, datamodel.skillDM);
        skill.interacterDM = datamodel;

        activeConsumableList.Add(skill);
        return skill;
    }
    public Skill CreateConsumable(PassiveItemDM datamodel)
    {
        // Passive names add the skill id, with the index taken from the passive list count.
        var go = new GameObject(string.Format("{0} [{1}][{2}]", datamodel.id, datamodel.skillDM.id, passiveConsumableList.Count));
        go.transform.parent = this.transform;
        go.transform.localPosition = Vector3.zero;
        Skill skill = SkillFactory.instance.AttachSkill(go, datamodel.skillDM);

        passiveConsumableList.Add(skill);
        return skill;
    }
    /// <summary>
    /// Only passive consumables are scanned, and each one whose trigger type matches runs in
    /// creation order.
    /// </summary>
    public void FireConsumables(SkillTriggerType type)
    {
        Log.Debug("FireConsumables:{0}", type);
        foreach (Skill t in passiveConsumableList) {
            if (t.datamodel.trigger.skillTriggerType == type) {
                t.Execute();
            }
        }
    }

}
