/*
 * Drives a fly-by strike: an object crosses the map horizontally at the target's height while
 * bullets are fired at points near a center transform, and each impact runs an area hit check
 * through the required EnemyHitComponent. When enabled with autoStart, StartExecution waits for
 * the hit component's entity, tunes bullet count, radius, fire rate and lifetime from the effect
 * and skill data, and gathers candidate points from the map splines, or around the center during
 * arena events. It trims those points to bulletsToFire, orders them from the entry side, and
 * passes them to MoveObjectAndSpawnParticles, which does nothing here and is overridden to move
 * the object and call StartFiringSequence. The effect's first amount is split per bullet before
 * firing and multiplied back once the sequence ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using BridaFen.Common.Singleton;
using Holoville.HOTween;
using ExtensionsUtils;

[RequireComponent(typeof(EnemyHitComponent))]
public class FlyByAndAttackOnMap : MonoBehaviour {

    [Tooltip("Stars at initialization?")]
    public bool autoStart = true;

    [Tooltip("GameObject to move over map")]
    public GameObject objectToMove;

    [Tooltip("Position offset from \"Object To Move\" perspective")]
    public Vector3 objectToMovePosOffSet;

    [Tooltip("X OffSet to move \"Object To Move\" from start position")]
    public int xOffSetForObjectToMoveStartPosition = 150;

    [Tooltip("How close \"Object To Move\" must be to start firing")]
    public int xOffSetToStartFiring = 350;

    [Tooltip("Time to travel over map")]
    public float timeToTravelOverMap = 8f;

    [Tooltip("From where the \"Object To Move\" must come from?")]
    public MoveOrientation moveOrientation = MoveOrientation.RightToLeft;

    [Range(1, 50)]
    [Tooltip ("Amount of bullets to fire while flying over center position")]
    public int bulletsToFire = 10;

    /// <summary>
    /// Filled in by StartExecution, e.g. radius 100 and 10 bullets give 200 / 10 = 20.
    /// </summary>
    [Tooltip("Distance between points: {Radius To Choose Targets * 2 / Bullets To Fire}")]
    [SerializeField]
    private float distanceBetweenPoints;

    [Tooltip("Bullet velocity")]
    public float bulletVelocity = 1f;

    [Tooltip("Max radius from center position to look up for targets")]
    public int radiusToChooseTargets = 100;

    [Tooltip("Time (in seconds) between shots while flying")]
    public float bulletFireRate = 0.2f;

    [Tooltip("Move Orientation. Should it use 3D or 2D LookUp")]
    public bool use2DLookUp;

    [Tooltip("GameObject to spawn as a bullet")]
    public GameObject bulletToSpawn;

    [Tooltip("Where to spawn bullets from")]
    public Transform[] bulletSpawnPoints;

    /// <summary>
    /// Makes the spline sample points take their depth from GetEntityPosition3D.
    /// </summary>
    [Tooltip("Use game auto depth, or prefab depth for object and bullets?")]
    private bool useAutoDepth = true;

    [Tooltip("Where to center the attack")]
    public Transform centerPositionToLookUpForTargets;

    [Tooltip("Use Bullets to Fire from this instance? or from datamodel effect ammount[2]?")]
    public bool useBulletsToFireFromThisInstance;

    [Tooltip("Explotion Prefab")]
    public List<GameObject> explotionPrefabs;

    [Tooltip("Bullet impect radius")]
    public float bulletImpactRadius;

    protected EnemyHitComponent enemyHitComponent;
    protected Vector3 centerPosition2DToLookUpForTargets;
    protected Vector3 firingStartPosition;
    protected Vector3 objectToMoveStartPosition;
    protected Vector3 objectToMoveEndPosition;
    /// <summary>
    /// Map size in the same units as the positions; it sets the entry and exit x, the side the
    /// object enters from, and the travel speed used for the fire rate.
    /// </summary>
    protected int mapWidth = 1024;
    protected int mapHeight = 768;

    private List<UniSplineComponent> mapSplines;

    public enum MoveOrientation {
        LeftToRight,
        RightToLeft
    }

    protected virtual void Awake() {
        enemyHitComponent = gameObject.GetComponent<EnemyHitComponent>();
    }

    /// <summary>
    /// Overwrites inspector values with data from the hit component, so it has to run before the
    /// spacing and target positions are computed in StartExecution.
    /// </summary>
    private void SetPreferences() {
        if (enemyHitComponent.entity != null) {
            centerPositionToLookUpForTargets = enemyHitComponent.entity.transform;
        }
        if (enemyHitComponent.effectData != null) {
            EffectDM effectDM = enemyHitComponent.effectData;
            if (effectDM != null) {
                if (effectDM.amountList != null && effectDM.amountList.Count > 0) {
                    // The second amount gives the bullet count unless
                    // useBulletsToFireFromThisInstance is set.
                    if (!useBulletsToFireFromThisInstance && effectDM.amountIds.Length > 1) {
                        bulletsToFire = (int)effectDM.amountList[1].value;
                    }
                    // For triggered attacks the first amount is split among the bullets, e.g. 100
                    // with 10 bullets becomes 10 per hit; StartFiringSequence multiplies it back
                    // after the last shot.
                    if (bulletsToFire > 0 && effectDM.effectType == EffectType.TRIGGERED_TYPE_ATTACK) {
                        effectDM.amountList[0].value = effectDM.amountList[0].value / bulletsToFire;
                    }
                }
            }
        }
        if (enemyHitComponent.skillData != null) {
            SkillDM skillDM = enemyHitComponent.skillData;

            if (skillDM.scope != null) {
                // The scope radius can only enlarge the inspector radius: with 100 set, a scope
                // radius of 60 keeps 100 and 150 gives 150.
                radiusToChooseTargets = Mathf.Clamp((int)skillDM.scope.radius, radiusToChooseTargets, int.MaxValue);
                int offSetStartFiringTemp = xOffSetToStartFiring;
                // The firing distance becomes the larger of the target diameter and the inspector
                // value, e.g. radius 150 gives 300, so 350 is kept.
                xOffSetToStartFiring = Mathf.Clamp(radiusToChooseTargets * 2, offSetStartFiringTemp, int.MaxValue);
                bulletImpactRadius = skillDM.scope.distanceLimit;
            }
        }

        // Spreads the shots over the time the object needs to cross the target diameter: 1024 / 8
        // = 128 units per second, 200 / 128 = 1.5625 s, and with 10 bullets one shot every 0.15625
        // s.
        float pixelsPerSeconds = mapWidth / timeToTravelOverMap;
        float timeToChooseTargets = (radiusToChooseTargets * 2) / pixelsPerSeconds;

        bulletFireRate = timeToChooseTargets / bulletsToFire;

        AutoDestroy autoDestroy = GetComponent<AutoDestroy>();
        if (autoDestroy == null) {
            autoDestroy = gameObject.AddComponent<AutoDestroy>();
        }

        // The whole strike object is removed once the crossing time has passed.
        autoDestroy.timeForSelfDestructSeconds = timeToTravelOverMap;
    }

    private void OnEnable(){
        if (!autoStart) {
            return;
        }

        // Re-enabling restarts the sequence from the beginning instead of running a second copy
        // beside a previous one.
        StopAllCoroutines();
        StartCoroutine(StartExecution());
    }

    private IEnumerator StartExecution() {
        // The entity is assigned from outside, so setup waits one frame at a time until it exists.
        while (enemyHitComponent.entity == null) {
            yield return null;
        }
        SetPreferences();

        // A GameObject named PathList has to exist in the scene; its child splines supply the
        // candidate points.
        GameObject pathGameObject = GameObject.Find("PathList");
        mapSplines = new List<UniSplineComponent>(pathGameObject.GetComponentsInChildren<UniSplineComponent>());

        if (mapSplines.Count == 0) {
            Log.Warning("Spline not found");
            yield break;
        }
        distanceBetweenPoints =  (radiusToChooseTargets *2f) / bulletsToFire;
        centerPosition2DToLookUpForTargets = centerPositionToLookUpForTargets.position.GetPosition2D();


        List<Vector3> allPositions = GetPositionsToSpawnParticles(mapSplines);
        // Only candidate points within the target radius of the center are kept.
        List<Vector3> positionsInRange = AreaUtils.GetPositionsInCircle(allPositions, centerPositionToLookUpForTargets.position, radiusToChooseTargets, true);
        
        // Trimming alternately drops the farthest and the nearest point, keeping a middle distance
        // band: 10 points for 4 bullets lose ranks 9, 0, 8, 1, 7 and 2 and keep ranks 3 to 6.
        positionsInRange.Sort(SortVector3ByDistanceFromCenterAscending);

        while (positionsInRange.Count > bulletsToFire) {
            positionsInRange.RemoveAt(positionsInRange.Count -1);
            if (positionsInRange.Count > bulletsToFire) {
                positionsInRange.RemoveAt(0);
            }
        }

        SetObjectToMoveStartPosition();
        // Reorders the kept points so the shots land in the order the object passes them, starting
        // with the one nearest the entry point.
        positionsInRange.Sort(SortVector3ByDistanceFromEntryPointAscending);

        StartCoroutine(MoveObjectAndSpawnParticles(positionsInRange));
     }

    /// <summary>
    /// Squared distances are truncated to int, so points whose squared distances differ by less
    /// than one can compare as equal.
    /// </summary>
    private int SortVector3ByDistanceFromCenterAscending(Vector3 a, Vector3 b) {
        int distA = (int)(a - centerPosition2DToLookUpForTargets).sqrMagnitude;
        int distB = (int)(b - centerPosition2DToLookUpForTargets).sqrMagnitude;
        return distA - distB;
    }

    private int SortVector3DByDistanceFromCenterDescending(Vector3 a, Vector3 b) {
        return SortVector3ByDistanceFromCenterAscending(a,b) * -1;
    }

    /// <summary>
    /// The inspector orientation is replaced by a choice based on the center's x: with a 1024-wide
    /// map, x 700 gives RightToLeft, an entry at x 1174 and an exit at x -150 with default offsets,
    /// and firing from 350 units to the right of the center.
    /// </summary>
    protected virtual void SetObjectToMoveStartPosition() {
        if (centerPositionToLookUpForTargets.position.x > mapWidth / 2) {
            moveOrientation = MoveOrientation.RightToLeft;
        } else {
            moveOrientation = MoveOrientation.LeftToRight;
        }
        switch (moveOrientation) {
            case MoveOrientation.RightToLeft:
                objectToMoveStartPosition = new Vector3(mapWidth + xOffSetForObjectToMoveStartPosition, 
                                                        centerPosition2DToLookUpForTargets.y);
                objectToMoveEndPosition = new Vector3(0 - xOffSetForObjectToMoveStartPosition, 
                                                    centerPosition2DToLookUpForTargets.y);
                firingStartPosition = centerPositionToLookUpForTargets.position + new Vector3(xOffSetToStartFiring, 0f, 0f);
                break;
            case MoveOrientation.LeftToRight:
                objectToMoveStartPosition = new Vector3(0 - xOffSetForObjectToMoveStartPosition, 
                                                        centerPosition2DToLookUpForTargets.y);
                objectToMoveEndPosition = new Vector3(mapWidth + xOffSetForObjectToMoveStartPosition,
                                                      centerPosition2DToLookUpForTargets.y);
                firingStartPosition = centerPositionToLookUpForTargets.position - new Vector3(xOffSetToStartFiring, 0f ,0f);
                break;
            default:
                objectToMoveStartPosition = Vector3.zero;
                objectToMoveEndPosition = new Vector3(mapWidth, mapHeight);
                Log.Debug("Using start position 0,0 for FlyByAndAttackOverMap");
            break;
        }
    }

    private int SortVector3ByDistanceFromEntryPointAscending(Vector3 a, Vector3 b) {
        int distA = (int)(a - objectToMoveStartPosition).sqrMagnitude;
        int distB = (int)(b - objectToMoveStartPosition).sqrMagnitude;
        return distA - distB;
    }

	/// <summary>
	/// Arena events fire around the center; other events fire at points along the map paths.
	/// </summary>
	protected List<Vector3> GetPositionsToSpawnParticles(List<UniSplineComponent> mapSplines) {
        if (MiniGameManager.instance != null && MiniGameManager.instance.IsPlayingEventOfType(SWTDEventType.ARENA)) {
            return GetCenterBasedPositionsToSpawnParticles();
        }
        return GetMapBasedPositionsToSpawnParticles(mapSplines);
    }

    /// <summary>
    /// Produces points spaced distanceBetweenPoints apart on both sides of the center, each with a
    /// random vertical shift of up to 10 units. An even count starts half a spacing from the
    /// center, e.g. 4 bullets at spacing 50 give x offsets of ±25, ±75, ±125 and ±175. An odd count
    /// adds the center itself without a shift. More points than bullets are produced, and the
    /// caller trims them.
    /// </summary>
    private List<Vector3> GetCenterBasedPositionsToSpawnParticles() {
        float yOffSetRandom = 10f;
        List<Vector3> positionsToSpawnPraticle = new List<Vector3>();

        if (bulletsToFire % 2 == 0) {
            Vector3 leftInitialPosition = centerPositionToLookUpForTargets.position + (Vector3.left * distanceBetweenPoints / 2);
            Vector3 rightInitialPosition = centerPositionToLookUpForTargets.position + (Vector3.right * distanceBetweenPoints / 2);
            for (int i = 0; i < bulletsToFire; i++) {
                positionsToSpawnPraticle.Add(rightInitialPosition + (Vector3.right * (distanceBetweenPoints * i)) + (Vector3.up * Random.Range(-yOffSetRandom, yOffSetRandom)));
                positionsToSpawnPraticle.Add(leftInitialPosition + (Vector3.left * (distanceBetweenPoints * i)) + (Vector3.up * Random.Range(-yOffSetRandom, yOffSetRandom)));
            }
        } else {
            positionsToSpawnPraticle.Add(centerPositionToLookUpForTargets.position);
            for (int i = 1; i <= bulletsToFire; i++) {
                positionsToSpawnPraticle.Add(centerPositionToLookUpForTargets.position + (Vector3.right * (distanceBetweenPoints * i)) + (Vector3.up * Random.Range(-yOffSetRandom, yOffSetRandom)));
                positionsToSpawnPraticle.Add(centerPositionToLookUpForTargets.position + (Vector3.left * (distanceBetweenPoints * i)) + (Vector3.up * Random.Range(-yOffSetRandom, yOffSetRandom)));
            }
        }
        return positionsToSpawnPraticle;
    }

    /// <summary>
    /// Samples every spline at half the bullet spacing, e.g. every 10 units when the spacing is 20,
    /// until the iterator reports reaching the end; null splines are logged and skipped.
    /// </summary>
    private List<Vector3> GetMapBasedPositionsToSpawnParticles(List<UniSplineComponent> mapSplines) {
        List<Vector3> positionsToSpawnPraticle = new List<Vector3>();
        if (mapSplines == null || mapSplines.Count == 0) {
            return positionsToSpawnPraticle;
        }
        foreach (UniSplineComponent spline in mapSplines) {
            if (spline == null) {
                Log.Warning("there is no map splines to spawn gameobjects ...");
                continue;
            }

            var iterator = spline.Spline.GetIterator();
            float offSet = 0f;
            
            while (iterator.GetOffsetPercent() < 1f) {
                iterator.SetOffset(offSet);
                offSet += distanceBetweenPoints / 2;

                Vector3 pos = iterator.GetPosition();
                if (useAutoDepth) {
                    pos = ((Vector2)pos).GetEntityPosition3D();
                }
                positionsToSpawnPraticle.Add(pos);
            }
        }
        return positionsToSpawnPraticle;
    }

    protected virtual IEnumerator MoveObjectAndSpawnParticles(List<Vector3> positionsToFire) { yield break; }

    /// <summary>
    /// Launches one bullet per position without waiting for it to land, pausing bulletFireRate on
    /// the mini-game clock between launches.
    /// </summary>
    protected IEnumerator StartFiringSequence(List<Vector3> positionsToFire) {
        Log.Debug("Firing Sequence Starting !!!");
        int weaponCounter = -1;
        foreach (Vector3 position in positionsToFire) {
            weaponCounter++;
            // Spawn points are used in turn, so with 3 points the shots go 0, 1, 2, 0, 1, ...
            if (weaponCounter >= bulletSpawnPoints.Length) {
                weaponCounter = 0;
            }
            StartCoroutine(FireAtTarget(weaponCounter, ((Vector2)position).GetEntityPosition3D()));
            yield return StartCoroutine(MiniGameRealTime.instance.Wait(bulletFireRate));
        }

        // Uses the same conditions as the division in SetPreferences, so the first amount gets
        // back its value from before the split.
        if (enemyHitComponent.effectData != null && enemyHitComponent.effectData.amountList != null && enemyHitComponent.effectData.amountList.Count > 0
            && bulletsToFire > 0 && enemyHitComponent.effectData.effectType == EffectType.TRIGGERED_TYPE_ATTACK) {
                enemyHitComponent.effectData.amountList[0].value *= bulletsToFire;
        }
    }

    /// <summary>
    /// With no bullet prefab, the hit check and explosion happen at once; otherwise they wait until
    /// the bullet reaches the target.
    /// </summary>
    private IEnumerator FireAtTarget(int weaponCounter, Vector3 target) {
        if(bulletToSpawn != null) {
            GameObject go = GameObject.Instantiate(bulletToSpawn) as GameObject;
            go.transform.position = bulletSpawnPoints[weaponCounter].position;
            go.transform.LookAt2D(target);
            go.transform.parent = transform; // set parent for global scale control


            float distance = Vector3.Distance(go.transform.position, target);
            // The flight time grows with the distance, e.g. 300 units at velocity 600 take 0.5 s.
            float bulletTime = distance / bulletVelocity;

            Tweener tween = HOTween.To(go.transform, bulletTime,
                            new TweenParms().Prop("position", target).Ease(EaseType.Linear));
            
            tween.Pause();
            tween.Play();

            // The tween is advanced here with the mini-game delta time, so bullet flight follows
            // the mini-game clock, and the bullet is turned toward the target each frame.
            while (!tween.isComplete) {
                tween.Update(MiniGameRealTime.instance.deltaTime, true);
                go.transform.LookAt2D(target);
                yield return null;
            }

            Destroy(go, 0.1f);
        }

        if (enemyHitComponent != null) {
            // Duplicates are allowed so each bullet can hit an enemy that earlier bullets already
            // hit.
            enemyHitComponent.CheckHitEnemies(target, bulletImpactRadius, 0f, true);
        }
                
        if (explotionPrefabs != null && explotionPrefabs.Count > 0) {
            // One explosion prefab is chosen at random for each impact.
            int index = Random.Range(0, explotionPrefabs.Count);
            GameObject locationReachedPrefab = GameObject.Instantiate(explotionPrefabs[index]) as GameObject;
            locationReachedPrefab.transform.position = target;
            locationReachedPrefab.transform.parent = transform; // set parent for global scale control
        }
    }
}
