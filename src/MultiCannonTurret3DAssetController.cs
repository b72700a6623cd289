/*
 * The turret variant of cycling cannon spawn points, randomly or in order. The counter begins at
 * -1, so two points yield 0, 1, 0, 1. Each call advances the counter, even when no shot follows.
 */
using System;
using UnityEngine;

public class MultiCannonTurret3DAssetController : Turret3DAssetController
{
    public Transform[] spawnPoints;
    public bool useRandomCannon = false;

    private int cannonCounter = -1;

    public override Vector3 GetRangeAttackSpawnPoint()
    {
        if (useRandomCannon)
            cannonCounter = UnityEngine.Random.Range(0, spawnPoints.Length);
        else
        {
            cannonCounter++;
            if (cannonCounter >= spawnPoints.Length)
                cannonCounter = 0;
        }


        return spawnPoints[cannonCounter].position;
    }
}
