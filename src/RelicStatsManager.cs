/*
 * Adds up the bonus that the equipped relic slots give to one stat, using the list of slots passed
 * to the constructor.
 */
using System.Collections.Generic;

public class RelicStatsManager
{
    public List<RelicEquipSlot> relics;

    // Constructor
    public RelicStatsManager(List<RelicEquipSlot> _relics, RelicType relicType)
    {
        relics = _relics;
    }

    // Sums up the value in the _relics chunks
    public float GetModifiedValue(float originalValue, RelicModifierType relicStatType)
    {
        // Only the bonus is summed, not originalValue plus the bonus, so the result is 0 when no
        // chunk matches. Example: with originalValue 200, a PERCENTAGE chunk of 0.1 and a QUANTITY
        // chunk of 5 give 200 * 0.1 + 5 = 25.
        float retVal = 0.0f;
        foreach(RelicEquipSlot relicSlot in relics)
        {
            foreach(RelicChunkDM chunk in relicSlot.relicDM.relicChunks)
            {
                if(chunk.relicModifierType != relicStatType)
                    continue;
                    
                if(chunk.amountType == AmountType.PERCENTAGE)
                    retVal += originalValue * chunk.amount;
                else if(chunk.amountType == AmountType.QUANTITY)
                    retVal += chunk.amount;
                else
                    Log.Warning("RelicStatManager.GetModifiedValue... amount type does not apply: amountType = " + chunk.amountType);
            }
        }
        
        return retVal;
    }
}
