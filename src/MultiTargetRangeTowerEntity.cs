/*
 * Lets a ranged tower hit several enemies per attack. Each frame, Update rebuilds the targets
 * field through FindNewTargets, which filters the range detector's entities, skips those already
 * listed, orders the rest by path progress and keeps up to targetsAmount of them. If any of them
 * is within visibility range, Attack starts AttackCoroutine, which spends targetsAmount shots
 * across the list and refills it through FindNewTargets while shots remain. targetsAmount is only
 * set in SetVars, so SetVars has to run before any search.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using BridaFen.Common;

public class MultiTargetRangeTowerEntity : RangeTowerEntity {

  /// <summary>
  /// Shared by Update and AttackCoroutine: Update replaces it every frame, and the coroutine walks
  /// it by index and replaces it between passes.
  /// </summary>
  public List<CharacterEntity> targets;

  /// <summary>
  /// Caps both the number of targets per search and the shots per attack; while it is still zero,
  /// FindNewTargets returns an empty list.
  /// </summary>
  private int _targetsAmount;
  private int targetsAmount {
    get { return _targetsAmount; }
  }

  public MultiTargetRangeTowerEntity() {
    targets = new List<CharacterEntity>();
  }

  public override void SetVars() {
    base.SetVars();
    _targetsAmount = towerDM.CalculateBaseTargetsAmount(DisposableSingleton<MissionController>.instance.missionDM.forceSide);
  }

  /// <summary>
  /// Orders characters by how far along their spline they have walked. A character without an
  /// EnemyEntity walk module ranks lowest, and two such characters tie. Otherwise the progress
  /// difference is cast to int, so 80 against 30 gives 50, while 30.6 against 30.2 gives 0 and
  /// counts as a tie.
  /// </summary>
  private int CompareEnemyByDistanceMoreIsBest(CharacterEntity first, CharacterEntity second) {
    EnemyEntity firstEnemy = first as EnemyEntity;
    EnemyEntity secondEnemy = second as EnemyEntity;
    SplineWalkingModule firstWalkingMod = firstEnemy != null ? firstEnemy.walkModule : null;
    SplineWalkingModule secondWalkingMod = secondEnemy != null ? secondEnemy.walkModule : null;
    if (firstWalkingMod == null) {
      if (secondWalkingMod == null) {
        return 0;
      }
      return -1;
    }
    if (secondWalkingMod == null) {
      return 1;
    }       
    return (int)(firstWalkingMod.progressPercentage - secondWalkingMod.progressPercentage);
  }

  /// <summary>
  /// Negating the order makes List.Sort put the furthest-progressed enemy first and characters
  /// without a walk module last.
  /// </summary>
  private int CompareEnemyByDistanceLessIsBest(CharacterEntity first, CharacterEntity second) {
    int part = CompareEnemyByDistanceMoreIsBest(first, second);
    return part * -1;
  }

  private List<CharacterEntity> FindNewTargets() {

    List<CharacterEntity> possibleTargets = new List<CharacterEntity>();

    if (rangeDetector.entitiesInRange.Count == 0) {
      return possibleTargets;
    }

    for (int i = 0; i < rangeDetector.entitiesInRange.Count; i++) {

      // Compares the previous targets list, not possibleTargets, with targetsAmount;
      // AttackCoroutine clears targets before its own searches so they pass this check.
      if (targets.Count >= targetsAmount) {
        break;
      }
      
      CharacterEntity character = rangeDetector.entitiesInRange[i] as CharacterEntity;

      if (character == null || character.deadFlag) {
        continue;
      }

      if (character.isUntargetable) {
        continue;
      }

      if (character is DroneEntity) {
        continue;
      }

      if (!IsAdversary(character)) {
        continue;
      }

      if (!character.IsOnMap(35f)) {
        continue;
      }

      if (!canAttackFliers && character.isFlier) {
        continue;
      }

      if (!IsInInteractRange(character)) {
        continue;
      }

      // Characters already in targets are matched by name, not by reference, and skipped.
      if (targets.FindIndex(
        (CharacterEntity s) => s != null && s.name == character.name) >= 0) {
        continue;
      }

      possibleTargets.Add(character);
    }

    possibleTargets.RemoveAll(
      delegate(CharacterEntity s) {
        return s == null;
      }
    );

    if (possibleTargets.Count == 0) {
      return possibleTargets;
    }

    possibleTargets.Sort(CompareEnemyByDistanceLessIsBest);

    // Keeps at most targetsAmount from the front: with targetsAmount 3 and five candidates, the
    // three furthest along remain.
    return possibleTargets.GetRange(0, Mathf.Clamp(targetsAmount, 0, possibleTargets.Count));

  }

  /// <summary>
  /// Attacks at most once per frame, and only when some target is in visibility range; targets
  /// outside it stay in the list the coroutine fires at.
  /// </summary>
  private void Update() {

    if (isBusy || isUpgrading || !isActive) {
      return;
    }

    if (!canAttack) {
      return;
    }

    targets = FindNewTargets();

    if (targets.Count == 0) {
      return;
    }      

    for (int i = 0, n = targets.Count; i < n; i++) {     
      if (IsInVisibilityRange(targets[i])) {
        Attack();
        break;
      }
    }

  }

  /// <summary>
  /// The next attack time is updated as soon as the coroutine starts, not when its shots finish.
  /// </summary>
  public override void Attack() {
    StartCoroutine(AttackCoroutine(targetsAmount, towerDM.delayBetweenShots));
    UpdateNextAttackTime();
  }

  /// <summary>
  /// Each pass fires one shot per live target in list order, waits out isBusy after each shot, and
  /// waits delayBetweenShots before moving to a following target. Example with 3 shots and 1 live
  /// target: the first pass fires 1 and leaves 2; the list is rebuilt and trimmed to at most 2
  /// entries, and this repeats until no shots or no targets remain.
  /// </summary>
  private IEnumerator AttackCoroutine(int bulletsToFire, float delayBetweenShots) {
      
    while (isBusy) {
      Log.Debug("Waiting for busy state to complete ... - Init state");
      yield return null;
    }
  
    int bulletsFired = 0;

    while (bulletsFired < bulletsToFire) {
          
      int entityCount = 0;

      while (entityCount < targets.Count) {
        
        CharacterEntity target = targets[entityCount];
        
        Log.Debug(this, "Begin attack against target: {0}", target);

        // Null or dead entries use up no shot.
        if (target == null || target.deadFlag) {
          Log.Debug("Skipping target ... is null or dead ...");
        } else {                
          if (useAutoAttack) {
            AttackCharacter(target, currentAttackAction);
          } else {
            UseSpecialPowerOnTarget(target);
          }

          bulletsFired++;
          
          while (isBusy) {                  
            yield return null;
          }

          // No delay follows the last shot or the last entry of a pass; the wait at the end of the
          // pass covers the gap before the next one.
          if (bulletsFired < bulletsToFire && entityCount + 1 < targets.Count) {
            CharacterEntity t = targets[entityCount + 1];
            if (t != null) {
              Log.Debug("Following next target until fire: {0}, {1}", t.name, delayBetweenShots);
            }
            yield return StartCoroutine(MiniGameRealTime.instance.Wait(delayBetweenShots));                       
          }
        }

        entityCount++;
      }
          
      int bulletsLeft = bulletsToFire - bulletsFired;
      
      if (bulletsLeft <= 0) {
        break;
      }

      // Clearing first keeps FindNewTargets from stopping on a full list or skipping the old
      // targets as duplicates, so the same enemies can be hit again.
      targets.Clear();

      Log.Debug("Search new target! Bullets left: {0}", bulletsLeft);

      targets = FindNewTargets();
      
      int targetsCount = targets.Count;

      if (targetsCount == 0) {
        Log.Debug("No targets left ... unable to continue... bullets left: {0}", bulletsLeft);
        break;
      }

      //Ensure only to fire the remaining shots for the last hit if more targets are acquiered!
      if (targetsCount > bulletsLeft) {       
        targets.RemoveRange(bulletsLeft, targetsCount - bulletsLeft);        
      }

      yield return StartCoroutine(MiniGameRealTime.instance.Wait(delayBetweenShots));
    }

  }
    
  /// <summary>
  /// Used when auto attack is off; the skill is aimed at the target's current 2D position rather
  /// than at the character.
  /// </summary>
  protected void UseSpecialPowerOnTarget(CharacterEntity target) {
    if (target == null || target.deadFlag) {
      return;
    }    
    UseSkillsOnTarget(target.position2D, currentAttackAction, activeSkill, false);  
  }

}
