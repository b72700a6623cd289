/*
 * Filter that passes an entity only when its team equals targetTeam, for StatusOnMapActivator.
 */
using UnityEngine;

namespace StatusOnMap
{
    public class StatusOnMapTeamTargetFilter : StatusOnMapTargetFilter
    {
        public Entity.TEAM targetTeam;

        #region Public methods
        public override bool IsValid(Entity entity)
        {
            return entity.team == targetTeam;
        }
        #endregion
    }
}
