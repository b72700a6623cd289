/*
 * Chooses the spawn point and particles by the animator's alternate-set index. The weapons list
 * therefore needs one entry per index that parameter can hold: index 0 for the default set and
 * index 1 for the alternate set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MultiWeaponCharacter3DAssetController : Character3DAssetController
{
    [Serializable]
    public struct WeaponComponents
    {
        public CharacterParticles characterParticles;
        public Transform spawnPoint;
    }

    public List<WeaponComponents> weapons;

    public override Vector3 GetRangeAttackSpawnPoint()
    {
        return weapons[currentAlternateAnimationIndex].spawnPoint.position;
    }

    public override CharacterParticles characterParticles
    {
        get
        {
            int index = currentAlternateAnimationIndex;
            return weapons[index].characterParticles;
        }
    }
}
