/*
 * Filter for StatusOnMapActivator that limits targets to enemies from the listed mission
 * sub-waves.
 */
using UnityEngine;

namespace StatusOnMap
{
    public class StatusOnMapMissionSubWaveTargetFilter : StatusOnMapTargetFilter
    {
        public string[] missionSubWaveIds;

        public override bool IsValid(Entity entity)
        {
            // A null or empty list accepts every entity; otherwise only an EnemyEntity whose
            // missionSubWaveId equals an entry passes.
            if (missionSubWaveIds == null || missionSubWaveIds.Length == 0)
                return true;

            EnemyEntity enemy = entity as EnemyEntity;
            if (enemy == null) return false;

            for (int i = 0, count = missionSubWaveIds.Length; i < count; i++)
            {
                if (enemy.missionSubWaveId.Equals(missionSubWaveIds[i]))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
