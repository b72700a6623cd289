/*
 * Chooses and keeps a target for a character from the entities its range detector reports.
 * SearchForTarget collects valid opposing-team characters into a reused list and picks one by the
 * configured priority. UpdateCurrentTarget drops the current target once it becomes invalid,
 * leaves range, or the character can no longer target or is off the map. Both share the
 * character's targetCharacter, so a search keeps a still-valid, in-range target unless switching
 * was enabled through SetTargetPriority.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Behaviours.TargetBehaviour
{
    public class SniperTargetBahaviourComponent : NormalTargetBehaviourComponent
    {
        /// <summary>
        /// First and Last use the order the range detector returned; Strongest and Weakest sort the
        /// candidates by current HP.
        /// </summary>
        public enum TargetPriority
        {
            First,
            Last,
            Strongest,
            Weakest

        }

        private TargetPriority targetPriority;
        private List<CharacterEntity> possibleTargets;
        /// <summary>
        /// When true, every search re-runs the priority pick even while the current target is still
        /// valid and in range.
        /// </summary>
        private bool canSwitchPriorizedTargets;

        public SniperTargetBahaviourComponent(CharacterEntity entity) : base(entity)
        {
            targetPriority = TargetPriority.First;
            possibleTargets = new List<CharacterEntity>();
            canSwitchPriorizedTargets = false;
        }

        public void SetTargetPriority(TargetPriority priority, bool canSwitchPriorizedTargets = false)
        {
            targetPriority = priority;
            this.canSwitchPriorizedTargets = canSwitchPriorizedTargets;
        }

        public override void SearchForTarget()
        {
            if (!self.isAbleToTarget)
                return;
            if (!self.IsOnMap(35f))
                return;
            if (IsValidTarget(self.targetCharacter) && (self.rangeDetector.entitiesInRange.Contains(self.targetCharacter)) && !canSwitchPriorizedTargets)
                return;
            if (self.rangeDetector == null || self.rangeDetector.entitiesInRange == null)
            {
                Log.Error("Unable to use sniper behaviour if there isn't range detectors for this entity:\n{0}", self.gameObject.PathName());
                return;
            }
            if (self.rangeDetector.entitiesInRange.Count == 0)
                return;

            // The list is reused between searches, so the previous search's candidates must be
            // dropped first.
            possibleTargets.Clear();
            // Player characters target enemies, enemies target players, and any other team targets
            // neutral entities.
            var targetTeam = (self.team == Entity.TEAM.PLAYER) ? Entity.TEAM.ENEMY : ((self.team == Entity.TEAM.ENEMY) ? Entity.TEAM.PLAYER : Entity.TEAM.NEUTRAL);
            var possibleTargetsInRange = self.rangeDetector.GetEntitiesInRangeByTeam(targetTeam);
            for (int i = 0, count = possibleTargetsInRange.Count; i < count; i++)
            {
                // Entities that are not a CharacterEntity become null here and are then rejected
                // by IsValidTarget.
                var target = possibleTargetsInRange[i] as CharacterEntity;
                if (IsValidTarget(target))
                {
                    possibleTargets.Add(target);
                }
            }

            // With no valid candidate the pick returns early and targetCharacter is left
            // unchanged.
            SetTargetByPriority();
        }

        public override void UpdateCurrentTarget()
        {
            if (self.targetCharacter == null)
                return;
            if (!self.isAbleToTarget)
            {
                self.targetCharacter = null;
                return;
            }
            if (!self.IsOnMap(35f))
            {
                self.targetCharacter = null;
                return;
            }
            if (!IsValidTarget(self.targetCharacter))
            {
                self.targetCharacter = null;
                return;
            }
            if (!self.rangeDetector.entitiesInRange.Contains(self.targetCharacter))
            {
                self.targetCharacter = null;
                return;
            }
        }

        /// <summary>
        /// Rejects null or dead characters, untargetable ones, drones, and heroes that currently
        /// have a target position.
        /// </summary>
        protected bool IsValidTarget(CharacterEntity target)
        {
            if (target == null || target.deadFlag)
                return false;
            if (target.isUntargetable)
                return false;
            if (target is DroneEntity)
                return false;
            var hero = target as HeroEntity;
            if (hero != null && hero.hasTargetPosition)
                return false;

            return true;
        }

        protected void SetTargetByPriority()
        {
            if (possibleTargets == null || possibleTargets.Count == 0)
                return;

            switch (targetPriority)
            {
                case TargetPriority.First:
                    self.targetCharacter = possibleTargets[0];
                    break;
                case TargetPriority.Last:
                    self.targetCharacter = possibleTargets[possibleTargets.Count - 1];
                    break;
                case TargetPriority.Strongest:
                    // Sorting reorders possibleTargets in place; e.g. HP 40, 90, 10 becomes 90,
                    // 40, 10 and the 90 HP character is chosen.
                    possibleTargets.Sort(OrderTargetsMoreHpFirst);
                    self.targetCharacter = possibleTargets[0];
                    break;
                case TargetPriority.Weakest:
                    possibleTargets.Sort(OrderTargetsLessHpIsFirst);
                    self.targetCharacter = possibleTargets[0];
                    break;
                default:
                    break;
            }
        }

        private int OrderTargetsStrongestFirst(CharacterEntity a, CharacterEntity b)
        {
            if (a == null && b != null)
                return -1;
            else if (a != null && b == null)
                return 1;
            else if (a == null && b == null)
                return 0;
            else
                return a.attackDamage - b.attackDamage;
        }

        /// <summary>
        /// Descending-HP comparison: returns b minus a truncated to int, so higher HP sorts first;
        /// a null entry sorts before a non-null one.
        /// </summary>
        private int OrderTargetsMoreHpFirst(CharacterEntity a, CharacterEntity b)
        {
            if (a == null && b != null)
                return -1;
            else if (a != null && b == null)
                return 1;
            else if (a == null && b == null)
                return 0;
            else
                return (int)(b.currentHp - a.currentHp);
        }

        /// <summary>
        /// Negating the descending comparison gives ascending HP, so the weakest ends first, and
        /// null entries now sort after non-null ones.
        /// </summary>
        private int OrderTargetsLessHpIsFirst(CharacterEntity a, CharacterEntity b)
        {
            return OrderTargetsMoreHpFirst(a, b) * -1;
        }

    }
}
