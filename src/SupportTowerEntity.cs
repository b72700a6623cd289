/*
 * Support tower that prefers targets carrying the fewest of its own skill's statuses. The status
 * id list is built lazily from the active skill's effects and reset after SetDMCoroutine, so it
 * follows new data.
 */
using System.Collections;
using System.Collections.Generic;

public class SupportTowerEntity : RangeTowerEntity
{
    #region Non-public members
    List<string> _statusIds;
    #endregion

    #region Public aux properties
    /// <summary>
    /// Cached after the first read; if activeSkill is null at that point, the cache stays empty
    /// until SetDMCoroutine clears it.
    /// </summary>
    List<string> statusIds { get {
            if(_statusIds == null)
            {
                _statusIds = new List<string>();
                if(activeSkill != null)
                {
                    foreach(EffectDM effectDM in activeSkill.datamodel.effectList)
                    {
                        _statusIds.AddRange(effectDM.statusIds);
                    }
                }
            }
            return _statusIds;
        }
    }
    #endregion

    #region Initialzation
    protected override IEnumerator SetDMCoroutine()
    {
        yield return StartCoroutine(base.SetDMCoroutine());
        // Cleared after the base coroutine finishes, so the next read rebuilds the list from the
        // updated skill.
        _statusIds = null;
    }
    #endregion

    #region Main logic
    private int CountStatusApplied(CharacterEntity character)
    {
		if (activeSkill == null || activeSkill.effectList == null) return 0;
        // Each matching status counts, so two stacks of the same id give 2.
        return character.statusList.FindAll((Status s) => { return statusIds.Contains(s.datamodel.id); }).Count;
    }

    protected override CharacterEntity FindTarget()
    {
        CharacterEntity target = null;
        int minCountOfStatusApplied = 0;

        // Skips ineligible entries: dead, untargetable, drones, non-adversaries, off-map, fliers
        // when the tower cannot hit them, and those out of interact range.
        for (int i = 0; i < rangeDetector.entitiesInRange.Count; i++)
        {
            CharacterEntity characterInRange = rangeDetector.entitiesInRange[i] as CharacterEntity;

            if (characterInRange == null || characterInRange.deadFlag) continue;
            if (characterInRange.isUntargetable) continue;
            if(characterInRange is DroneEntity) continue;
            if (!IsAdversary(characterInRange)) continue;
            if (!characterInRange.IsOnMap()) continue;
            if (!canAttackFliers && characterInRange.isFlier) continue;
            if (!IsInInteractRange(characterInRange)) continue;

            // The lowest count wins, ties go to the higher targetingPriority, and equal priority
            // keeps the earlier entry. For example, with A=1, B=0 and C=0, where C has priority 5
            // and B has 3, C is picked.
            if (target == null)
            {
                target = characterInRange;
                minCountOfStatusApplied = CountStatusApplied(target);
            }
            else
            {
                int countOfStatusApplied = CountStatusApplied(characterInRange);
                if (countOfStatusApplied < minCountOfStatusApplied)
                {
                    target = characterInRange;
                    minCountOfStatusApplied = countOfStatusApplied;
                }
                else if(countOfStatusApplied > minCountOfStatusApplied)
                {
                    continue;
                }
                else
                {
                    if (characterInRange.targetingPriority > target.targetingPriority)
                    {
                        target = characterInRange;
                        minCountOfStatusApplied = countOfStatusApplied;
                    }
                }
            }
        }
        return target;
    }
    #endregion

}
