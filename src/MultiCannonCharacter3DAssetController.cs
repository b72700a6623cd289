/*
 * Spreads ranged-attack spawn positions across several cannons, either at random or in turn.
 * Starting the counter at -1 makes the first call use index 0, so three points give 0, 1, 2, 0. An
 * empty array throws.
 */
using System;
using UnityEngine;

public class MultiCannonCharacter3DAssetController : Character3DAssetController
{
    public Transform[] spawnPoints;
    public bool useRandomCannon = false;

    private int cannonCounter = -1;

    public override Vector3 GetRangeAttackSpawnPoint()
    {
        if(useRandomCannon)
            cannonCounter = UnityEngine.Random.Range(0, spawnPoints.Length);
        else
        { 
            cannonCounter++;
            if(cannonCounter >= spawnPoints.Length)
                cannonCounter = 0;
        }
        

        return spawnPoints[cannonCounter].position;
    }
}
