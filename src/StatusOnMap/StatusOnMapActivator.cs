/*
 * Applies a fixed set of statuses to entities while they are inside map zones. Awake validates the
 * configuration, wires SimpleColliderListener trigger events to AddAllStatuses and
 * RemoveAllStatuses, and collects every StatusOnMapTargetFilter on the same GameObject. An entity
 * entering a start zone receives each status in statusIds that passes the filters and the team
 * check. The resulting Status objects are kept in entitiesWithStatuses until the entity triggers
 * removal. Disabling or destroying the component removes all the statuses it applied. The editor
 * utilities build new trigger colliders and register them in the start or end lists.
 */
using UnityEngine;
using System.Collections.Generic;

namespace StatusOnMap
{
    public class StatusOnMapActivator : MonoBehaviour
    {
        public enum ColliderType
        {
            Box,
            Sphere
        }

        #region Public properties
        public Entity.TEAM casterTeam;
        /// <summary>
        /// Ids are looked up in ClientDataModel.current.statusesDM when they are applied; at least
        /// one is required, or Awake destroys the object.
        /// </summary>
        public List<string> statusIds;

        [Tooltip("Uses the first statusStartCollider as main collder for status zone detection ...")]
        public bool useSingleCollider;
        #endregion

        #region Non-public properties
        /// <summary>
        /// Zones that apply statuses on trigger enter; in single-collider mode only the first is
        /// kept.
        /// </summary>
        public List<SimpleColliderListener> statusStartListeners;
        /// <summary>
        /// Zones that remove statuses on trigger enter, not exit; the list is set to null in
        /// single-collider mode.
        /// </summary>
        public List<SimpleColliderListener> statusEndListeners;

        private StatusOnMapTargetFilter[] filters;
        /// <summary>
        /// Maps each entity to the statuses this activator gave it; an entry can hold an empty list
        /// if no status passed the team check.
        /// </summary>
        public Dictionary<Entity, List<Status>> entitiesWithStatuses;
        #endregion

        #region Initialization and destroy
        private void Awake()
        {
            // Both checks destroy the GameObject and return before any event is wired, so filters
            // and entitiesWithStatuses stay null.
            if (statusStartListeners == null || statusStartListeners.Count == 0)
            {
                Log.Warning("You need to set a statusStartListener reference ... destroying StatusMapActivator ...");
                Destroy(gameObject);
                return;
            }

            if (statusIds == null || statusIds.Count == 0)
            {
                Log.Warning("You need to set at least one status in statusIds property... destroying StatusMapActivator ...");
                Destroy(gameObject);
                return;
            }

            // In single-collider mode, entering the first start zone adds the statuses and leaving
            // it removes them. For example, three start listeners become a list of one.
            if (useSingleCollider)
            {
                // Removing unneeded listeners ...
                SimpleColliderListener mainCollider = statusStartListeners[0];
                statusStartListeners = new List<SimpleColliderListener>();
                statusStartListeners.Add(mainCollider);

                // Start / End
                statusStartListeners[0].onTriggerEnter += AddAllStatuses;
                statusStartListeners[0].onTriggerExit += RemoveAllStatuses;

                // Removing unneeded listeners ...
                statusEndListeners = null;
            }
            else
            {
                // In multi-zone mode, any start zone adds and any end zone removes, both on enter.
                // Without end listeners, statuses go only when the component is disabled or
                // destroyed.
                for (int i = 0, count = statusStartListeners.Count; i < count; i++)
                {
                    statusStartListeners[i].onTriggerEnter += AddAllStatuses;
                }

                if (statusEndListeners != null && statusEndListeners.Count > 0)
                {
                    for (int i = 0, count = statusEndListeners.Count; i < count; i++)
                    {
                        statusEndListeners[i].onTriggerEnter += RemoveAllStatuses;
                    }
                }
            }

            // GetComponents returns an empty array when there are none, and then every entity
            // passes.
            filters = gameObject.GetComponents<StatusOnMapTargetFilter>();

            entitiesWithStatuses = new Dictionary<Entity, List<Status>>();
        }

        private void OnEnable()
        {

        }
        #endregion

        #region Status managing
        private void AddAllStatuses(Entity entity)
        {
            // An entity already recorded is skipped, so crossing a second start zone does not
            // stack statuses.
            if (entitiesWithStatuses.ContainsKey(entity))
                return;

            bool canApply = true;
            // Every filter must accept the entity; the loop stops at the first rejection.
            for (int i = 0; i < filters.Length; i++)
            {
                if (!filters[i].IsValid(entity))
                {
                    canApply = false;
                    break;
                }
            }

            if (canApply)
            {
                ApplyStatuses(entity);
            }
        }

        private void ApplyStatuses(Entity entity)
        {
            InteracterEntity interacter = entity as InteracterEntity;
            // Non-interacter entities are not recorded, so they are checked again on each enter.
            if (interacter == null) return;

            // The entry is created before the loop, so the entity counts as handled even if every
            // status is filtered out.
            entitiesWithStatuses[entity] = new List<Status>();

            for (int i = 0; i < statusIds.Count; i++)
            {
                var effect = ClientDataModel.current.statusesDM[statusIds[i]].effect;
                if (!ApplyStatusEffectSkillComponent.CanApplyStatusEffectToTarget(casterTeam,
                                                                                  entity,
                                                                                  SkillScopeTeam.DEFAULT,
                                                                                  effect))
                {
                    continue;
                }

                // No caster is passed, so AddStatus never rolls dodge for map statuses.
                entitiesWithStatuses[entity].Add(StatusFactory.instance.AddStatus(interacter,
                                                                                  statusIds[i],
                                                                                  null));
            }
        }

        private void RemoveAllStatuses(Entity entity)
        {
            // Once the entry is removed, the entity can receive the statuses again on its next
            // start-zone enter.
            if (!entitiesWithStatuses.ContainsKey(entity)) return;

            List<Status> statuses = entitiesWithStatuses[entity];
            InteracterEntity interacter = entity as InteracterEntity;

            for (int i = 0, count = statuses.Count; i < count; i++)
            {
                StatusFactory.instance.RemoveStatus(interacter, statuses[i]);
            }

            entitiesWithStatuses.Remove(entity);
        }

        private void OnDisable()
        {
            // FIX: We are using this to clear when OnDestroy, because it depends on a component that could be destroyed before this one on shutdown ...
            // Not sure if Unity destroy components in the same order every time, so we need to ask if will be destroyed or not ...
            if (StatusFactory.instance == null) return;

            // Each applied status is removed through the factory, then the map is cleared, so the
            // later call from OnDestroy returns early.
            if (entitiesWithStatuses == null || entitiesWithStatuses.Count == 0) return;

            var en = entitiesWithStatuses.GetEnumerator();
            while (en.MoveNext())
            {
                for (int i = 0; i < en.Current.Value.Count; i++)
                {
                    StatusFactory.instance.RemoveStatus(en.Current.Key as InteracterEntity, en.Current.Value[i]);
                }
            }

            entitiesWithStatuses.Clear();
        }

        private void OnDestroy()
        {
            OnDisable();

            // Unsubscribes the enter handlers that Awake wired.
            if (statusStartListeners != null && statusStartListeners.Count > 0)
            {
                for (int i = 0, count = statusStartListeners.Count; i < count; i++)
                {
                    statusStartListeners[i].onTriggerEnter -= AddAllStatuses;
                }
            }

            if (statusEndListeners != null && statusEndListeners.Count > 0)
            {
                for (int i = 0, count = statusEndListeners.Count; i < count; i++)
                {
                    statusEndListeners[i].onTriggerEnter -= RemoveAllStatuses;
                }
            }
        }
        #endregion

        #region Editor utilities
        public SimpleColliderListener CreateNewStatusStartCollider(ColliderType colliderType)
        {
            SimpleColliderListener statusStartCollider = CreateNewCollider(colliderType);
            // The suffix is the list count plus one: two existing colliders give
            // newStatusStartCollider_3, and a null list gives _1.
            statusStartCollider.gameObject.name = string.Format("newStatusStartCollider_{0}", statusStartListeners == null ? 1 : statusStartListeners.Count + 1);
            statusStartCollider.gameObject.transform.parent = gameObject.transform;

            if (statusStartListeners == null)
            {
                statusStartListeners = new List<SimpleColliderListener>();
            }
            statusStartListeners.Add(statusStartCollider);

            return statusStartCollider;
        }

        public SimpleColliderListener CreateNewStatusEndCollider(ColliderType colliderType)
        {
            SimpleColliderListener statusEndCollider = CreateNewCollider(colliderType);
            // Uses the same naming rule as start colliders, counted from the end list.
            statusEndCollider.gameObject.name = string.Format("newStatusEndCollider_{0}", statusEndListeners == null ? 1 : statusEndListeners.Count + 1);
            statusEndCollider.gameObject.transform.parent = gameObject.transform;

            if (statusEndListeners == null)
            {
                statusEndListeners = new List<SimpleColliderListener>();
            }
            statusEndListeners.Add(statusEndCollider);

            return statusEndCollider;
        }

        private SimpleColliderListener CreateNewCollider(ColliderType colliderType)
        {
            GameObject go = new GameObject();
            go.layer = LayerMask.NameToLayer("PlayerDetector");

            Collider collider = null;
            switch (colliderType)
            {
                case ColliderType.Box:
                    collider = go.AddComponent<BoxCollider>();
                    break;
                case ColliderType.Sphere:
                    collider = go.AddComponent<SphereCollider>();
                    break;
                // Any other value leaves the object without a collider, and isTrigger is not set.
                default:
                    break;
            }

            if (collider != null)
            {
                collider.isTrigger = true;
            }

            SimpleColliderListener colliderListener = go.AddComponent<SimpleColliderListener>();
            colliderListener.updateZPositionOnStart = true;

            // A kinematic Rigidbody without gravity lets the trigger report contacts while it
            // stays where it was placed.
            Rigidbody rigidBody = go.AddComponent<Rigidbody>();
            rigidBody.isKinematic = true;
            rigidBody.useGravity = false;

            return colliderListener;
        }
        #endregion

    }
}
