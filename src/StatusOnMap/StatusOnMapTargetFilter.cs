/*
 * Contract for StatusOnMapActivator filters; an entity must pass every filter on the activator.
 */
using UnityEngine;

namespace StatusOnMap
{
    public abstract class StatusOnMapTargetFilter : MonoBehaviour
    {
        public abstract bool IsValid(Entity entity);
    }
}
