/*
 * Drives a single-target ranged tower. Each frame, unless it is busy, upgrading, inactive or
 * unable to attack, it picks a target with FindTarget and attacks only when that target is within
 * visibility range. CanTarget holds the eligibility checks that FindTarget applies both to the
 * current target and to every entity in the range detector.
 */
using BridaFen.Common;

public class RangeTowerEntity : TowerEntity {

  public RangeTowerEntity() {}

  private void Update() {

    if (isBusy) {
      return;
    }

    if (isUpgrading) {
      return;
    }

    if (!isActive) {
      return;
    }

    if (!canAttack) {
      return;
    }
      
    targetCharacter = FindTarget();

    if (targetCharacter == null) {
      return;
    }

    if (IsInVisibilityRange(targetCharacter)) {
      Attack();  
    }    
  }

  /// <summary>
  /// Starts from the current target while it still passes CanTarget. A candidate replaces the
  /// result unless its targetingPriority is lower, so the last entity with the highest priority
  /// wins. Example: current target priority 2, candidates 1, 3, 3 in that order gives the second
  /// priority-3 candidate.
  /// </summary>
  protected virtual CharacterEntity FindTarget() {

    CharacterEntity result = CanTarget(targetCharacter) ? targetCharacter : null;

    for (int i = 0; i < rangeDetector.entitiesInRange.Count; i++) {

      CharacterEntity character = rangeDetector.entitiesInRange[i] as CharacterEntity;

      if (!CanTarget(character)) {
        continue;
      }

      if (result != null && character.targetingPriority < result.targetingPriority) {
        continue;
      }
      
      result = character;       

    }

    return result;

  }

  private bool CanTarget(CharacterEntity character) {

    if (character == null || character.deadFlag) {
      return false;
    }

    if (character.isUntargetable) {
      return false;
    }

    if (character is DroneEntity) {
      return false;
    }

    if (!IsAdversary(character)) {
      return false;
    }

    if (!character.IsOnMap(35f)) {
      return false;
    }

    if (!canAttackFliers && character.isFlier) {
      return false;
    }

    if (!IsInInteractRange(character)) {
      return false;
    }

    return true;

  }    

}
