/*
 * Tower that keeps a set number of spawned units alive, each guarding a spot on a ring around a
 * movable center point. OnTowerPlaced fills the spawns list with null slots and sets the center,
 * which rebuilds the free guard positions. CreateMissingSpawnsCoroutine fills empty slots one at a
 * time through SpawnCoroutine, and isBusy serializes the open animation, creation, walk-out and
 * close. isUpgrading aborts a spawn partway. A death frees the slot and its position and schedules
 * a respawn after spawnDelay. Edit mode lets the player move the center inside an elliptical area,
 * and upgrades grow the slot list and upgrade living units.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnerTowerEntity : TowerEntity
{
    [HideInInspector]
    public float nextSpawnTime = 0f;
    /// <summary>
    /// One slot per unit, where null means empty. A slot keeps its index across respawns so
    /// coroutines can refer to it.
    /// </summary>
    private List<SpawnEntity> spawns;
    /// <summary>
    /// Guard positions held by no unit. They are handed out from the front and returned at the back
    /// when a unit dies.
    /// </summary>
    private List<Vector2> freeGuardPositions = new List<Vector2>();
    private Vector2 spawnPos;
    private Vector2 _centerGuardPos;
    public bool isEditModeEnabled = false;

    private int _spawnAmount;
    private float _spawnDelay;

    #region Properties
    private int spawnAmount { get { return _spawnAmount; } }
    private float spawnDelay { get { return _spawnDelay; } }
    public override AttackType attackType { get { return AttackType.NONE; } }
    public override bool showRangeOnTap { get { return false; } }
    /// <summary>
    /// Setting the center always rebuilds the ring and reassigns living units, so the spawns list
    /// must exist before the first assignment.
    /// </summary>
    protected Vector2 centerGuardPos
    {
        get { return _centerGuardPos; }
        set
        {
            _centerGuardPos = value;
            UpdateGuardPositions();
        }
    }
    #endregion

    public override void SetVars()
    {
        base.SetVars();
        // Both values depend on the current mission's forceSide.
        _spawnAmount = towerDM.CalculateBaseSpawnsAmount(MissionController.instance.missionDM.forceSide);
        _spawnDelay = towerDM.CalculateBaseSpawnDelay(MissionController.instance.missionDM.forceSide);
    }

    protected override void OnTowerPlaced()
    {
        // Created before centerGuardPos is set, because UpdateGuardPositions walks this list.
        spawns = new List<SpawnEntity>();
        for (int i = 0; i < spawnAmount; i++)
            spawns.Add(null);
        // The ring center is 80 units along the building spot's up direction from the tower.
        Vector2 upVector = 80 * occupiedSpot.transform.up.GetPosition2D();
        centerGuardPos = position2D + upVector;
        spawnPos = position2D;

        if (this.arenaTimedTowerComponent != null)
        {
            this.assetController.ConfigureArenaMode(this.entityPrefabBehaviour.particlesContainer);
            // Arena towers start inactive. Spawning then follows onTowerStateChange instead of
            // starting right away.
            this.HandleonTowerStateChange(false);
            this.arenaTimedTowerComponent.onTowerStateChange += HandleonTowerStateChange;
        }
        else
        {
            this.StartCoroutine(CreateMissingSpawnsCoroutine());
        }
    }

    protected override void HandleonTowerStateChange (bool isActive)
    {
        base.HandleonTowerStateChange(isActive);
        
        if (isActive == true)
        {
            // Reactivation refills every empty slot.
            this.StartCoroutine(CreateMissingSpawnsCoroutine());            
        }
        else
        {
            //Kill Spawns
            for (int i = 0; i < spawns.Count; i++)
            {
                // Deactivation kills the living units. Their deaths run OnSpawnDead, which frees
                // the slots but does not queue a respawn while inactive.
                if(spawns[i] != null && spawns[i].deadFlag == false)
                    spawns[i].InstaKill(new AttackParams());
            }
        }
    } 

    private IEnumerator CreateMissingSpawnsCoroutine()
    {
        // Spawning waits for the tower to be idle and active before the first slot is tried.
        while (isBusy || !isActive)
            yield return null;

        for (int i = 0; i < spawns.Count; i++)
        {
            if (spawns[i] != null)
                continue;
            // Yielding on the nested coroutine makes each slot finish before the next one starts.
            yield return this.StartCoroutine(SpawnCoroutine(i));
        }
    }

    IEnumerator SpawnCoroutine(int index)
    {
        // Another spawn, an upgrade or deactivation makes this one wait. isBusy then claims the
        // tower until every exit path below clears it.
        while (isBusy || isUpgrading || !isActive)
            yield return null;
        isBusy = true;
        bool waiting = true;
        PlayAnimation(BaseAssetController.AnimationId.open,
            delegate(bool success)
            {
                waiting = false;
            }
        );
        // Waits for the open animation callback, but gives up as soon as an upgrade begins.
        while (waiting && !isUpgrading)
            yield return null;
        
        if (isUpgrading == true)
        {
            isBusy = false;
            yield break;
        }

        // The slot may have been filled while this coroutine was waiting, for example by another
        // spawn coroutine for the same index.
        if (spawns[index] != null)
        {
            isBusy = false;
            yield break;
        }

        SpawnEntity spawn = null;

        EntityFactory.CreateSpawnParams spawnParams = new EntityFactory.CreateSpawnParams();
        spawnParams.towerDM = this.towerDM;
        spawnParams.spawnDM = ClientDataModel.current.spawnsDM[this.towerDM.spawnEntityId];
        spawnParams.casterEntityType = EntityType.Tower;
        spawnParams.casterEntityDM = this.towerDM;
        spawnParams.position2D = spawnPos;
        spawnParams.lifeTimeSeconds = 0f;

        if (EntityFactory.instance == null)
        {
            isBusy = false;
            yield break;
        }

        EntityFactory.instance.CreateSpawn (spawnParams, delegate (SpawnEntity s)
        {
            spawn = s;
        });

        // The factory reports the new unit through a callback, which may arrive frames later.
        while (spawn == null)
            yield return null;

        // If the tower's spawn type changed during creation, the unit is the old type, so it is
        // discarded.
        if (spawn.spawnDM.id != this.towerDM.spawnEntityId)
        {
            spawn.Die(false);
            isBusy = false;
            yield break;
        }

        spawns[index] = spawn;
        spawn.onDeath += OnSpawnDead;
        // Takes the first free position, so the free list must not be empty here.
        AssignFreeGuardPosition(spawn);

        Vector2 exitPoint = this.GetNearestExitPoint(spawn.guardPosition);
        // The unit first walks to the exit point nearest its guard position.
        yield return this.StartCoroutine(spawn.GoToGuardPositionFirstRun(exitPoint));

        if (MiniGameRealTime.instance == null)
        {
            isBusy = false;
            yield break;
        }

        // A 0.4 second pause before the close animation.
        yield return this.StartCoroutine(MiniGameRealTime.instance.Wait(.4f));

        if (isUpgrading == true)
        {
            isBusy = false;
            yield break;
        }

        waiting = true;
        PlayAnimation(BaseAssetController.AnimationId.close,
            delegate(bool success)
            {
                waiting = false;
            }
        );
        while (waiting && !isUpgrading)
            yield return null;
        
        isBusy = false;
    }

    Vector2 GetNearestExitPoint(Vector2 position)
    {
        // Zero stands for no distance found yet, so the first exit point is always taken, and any
        // point closer than the current best replaces it.
        float minsqrmagnitude = 0f;
        Vector2 exitPointPos = position;

        //HACK: Cast de asset controller to spawner controller in order to obtain exitpoints
        Transform[] exitPoints = (this.assetController as Spawner3DAssetController).exitPoints;

        // With no exit points the unit starts at its own guard position.
        if (exitPoints == null || exitPoints.Length == 0)
            return position;

        for (int i = exitPoints.Length - 1; i >= 0; i--)
        {
            Vector2 exitPointPosition = exitPoints[i].GetPosition2D();
            // Squared distances are enough to compare. For example, 100 versus 25 picks the second
            // point.
            float sqrMagnitude = (position - exitPointPosition).sqrMagnitude;

            if (minsqrmagnitude == 0 || sqrMagnitude < minsqrmagnitude)
            {
                minsqrmagnitude = sqrMagnitude;
                exitPointPos = exitPointPosition;
            }
        }

        return exitPointPos;
    }

    IEnumerator WaitToReSpawnCoroutine(int index)
    {
        // This local shadows the public nextSpawnTime field, which this method never changes.
        float nextSpawnTime = MiniGameRealTime.instance.time + spawnDelay;
        do
        {
            // The do-while yields at least one frame and aborts if the slot was filled during the
            // delay.
            yield return null;
            if (spawns[index] != null)
                yield break;
        }
        while (MiniGameRealTime.instance.time < nextSpawnTime);
        this.StartCoroutine(SpawnCoroutine(index));
    }

    void OnSpawnDead(InteracterEntity interacter)
    {
        SpawnEntity spawn = interacter as SpawnEntity;
        freeGuardPositions.Add(spawn.guardPosition);
        spawn.onDeath -= OnSpawnDead;
        // The slot index is found by reference, so the respawn targets the same slot.
        int index = spawns.IndexOf(spawn);
        spawns[index] = null;
        // Inactive towers only free the slot. Reactivation refills it later.
        if (isActive)
            this.StartCoroutine(WaitToReSpawnCoroutine(index));
    }
    
    public override void OnSell()
    {
        foreach (SpawnEntity spawn in spawns)
        {
            if (spawn == null)
                continue;
            // Unsubscribing before Die keeps OnSpawnDead from freeing positions or queueing a
            // respawn for a sold tower.
            spawn.onDeath -= OnSpawnDead;
            spawn.Die(false);
        }

        base.OnSell();
    }

    #region GuardPositioning
    void AssignFreeGuardPosition(SpawnEntity spawn)
    {        
        Vector2 pos = freeGuardPositions[0];
        freeGuardPositions.RemoveAt(0);
        spawn.SetGuardPosition(pos, centerGuardPos);
    }

    void UpdateGuardPositions()
    {
        freeGuardPositions.Clear();
        for (int i = 0; i < spawnAmount; ++i)
        {
            // Evenly spaced angles on a 25-unit circle. For example, 3 units sit at 0°, 120° and
            // 240° around the center.
            float angle = (2 * Mathf.PI * i / spawnAmount);
            Vector2 position = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * 25f;
            freeGuardPositions.Add(centerGuardPos + position);
        }
        // Living units are reassigned in slot order from the rebuilt free list. The remaining
        // positions stay free for empty slots.
        foreach (SpawnEntity spawn in spawns)
        {
            if (spawn == null)
                continue;
            AssignFreeGuardPosition(spawn);
        }
    }
    #endregion
    #region EditMode
    public override void OnUnTap()
    {
        base.OnUnTap();
        SetEditMode(false);
    }

    public void SetCenterGuardPos(Vector2 pos2D)
    {
        this.SetEditMode(false);
        // The flag must land at least entityRadius away from the tower and inside the area.
        // Otherwise a cross is shown and nothing moves.
        float diff = (pos2D - this.position2D).sqrMagnitude;
        if (this.IsPointWithinArea(pos2D) && diff >= entityRadius * entityRadius)
        {
            UIManager.instance.ShowGroundFlag(pos2D, true);
            centerGuardPos = pos2D;
            OnUnTap();

            foreach (SpawnEntity spawn in spawns)
            {
                if (spawn == null)
                    continue;
                
                // Units are told after the center has moved, so they read the new guard positions.
                spawn.OnGuardPositionChanged();
            }
        }
        else
        {
            UIManager.instance.ShowGroundCross(pos2D);
        }
    }

    public bool IsPointWithinArea(Vector2 pos2D)
    {
        Vector2 refFlagPos = pos2D - this.position2D;
        // The y offset is divided by cos(45°) before the angle is taken, which makes the accepted
        // region an ellipse with half-width detectionRange and half-height about 0.707 times
        // detectionRange. Example: range 100 and offset (0, 70) give an angle of 90°, maxY of
        // about 70.7 and maxX of about 0, so the point is inside.
        float angle = Mathf.Atan2(refFlagPos.y / Mathf.Cos(Mathf.PI / 4), refFlagPos.x);
        float maxX = Mathf.Abs(this.detectionRange * Mathf.Cos(angle));
        float maxY = Mathf.Abs(this.detectionRange * Mathf.Sin(angle) * Mathf.Cos(Mathf.PI / 4));
        return Mathf.Abs(refFlagPos.x) <= maxX && Mathf.Abs(refFlagPos.y) <= maxY;
    }

    void SetEditMode(bool enabled)
    {
        isEditModeEnabled = enabled;
        
        if (enabled == true)
        {
            UIManager.instance.ShowGroundFlag(this.centerGuardPos, false);
            this.occupiedSpot.ShowRangeIndicator(this.detectionRange, Color.red);
        }
        else
        {
            this.occupiedSpot.HideRangeIndicator();
        }
    }

    public void EditUnitPlacement()
    {
        BuildableSpotDisplayFactory.instance.RemoveActualBuildableSpotDisplay();

        SetEditMode(true);
        AudioManager.instance.PlaySfx (InputManager.instance.defaultSpawnTowerEditEmplacement);
    }

    public override void OnTap()
    {
        Log.Debug ("SpawnerTowerEntity.OnTap()... isEditModeEnabled" + isEditModeEnabled);

        // Tapping the already selected tower while in edit mode only leaves edit mode and skips
        // the base tap handling.
        if (InputManager.instance.selectedBuilding as SpawnerTowerEntity == this && isEditModeEnabled == true)
        {
            SetEditMode(false);
            return;
        }

        base.OnTap();
    }
    #endregion

    #region Upgrading
    protected override IEnumerator UpgradeCoroutine(TowerDM upgradeDM, int upgradeCost)
    {
        // The base upgrade runs alongside this one, and this one waits until towerDM has switched
        // to the upgraded data.
        this.StartCoroutine (base.UpgradeCoroutine(upgradeDM, upgradeCost));
        while (towerDM.id != upgradeDM.id)
            yield return null;
        
        if (!ClientDataModel.current.spawnsDM.ContainsKey(towerDM.spawnEntityId))
        {
            Log.Error("Upgrade: missing spawnDM of key: " + towerDM.spawnEntityId);
            yield break;
        }

        // Slots are only ever added, never removed. The ring is rebuilt when the count grows.
        if (spawnAmount > spawns.Count)
        {
            while (spawns.Count < spawnAmount)
                spawns.Add(null);
            UpdateGuardPositions();
        }

        foreach (SpawnEntity spawn in spawns)
        {
            if (spawn != null)
            {
                // Living units are re-pointed at this tower and its new data before they upgrade.
                SpawnEntityDM newSpawnDm = ClientDataModel.current.spawnsDM[towerDM.spawnEntityId];
                spawn.casterEntityType = EntityType.Tower;
                spawn.casterEntityDM = towerDM;
                spawn.casterEntityReference = this;
                spawn.Upgrade(newSpawnDm);
            }
        }

        // Fills the slots that were added or are empty, once the tower is idle and active.
        this.StartCoroutine(CreateMissingSpawnsCoroutine());
    }
    #endregion

    protected override void ChangeDecoration() 
    { 	
       //disabling decorator for arena mode;
       if(MiniGameManager.instance.IsPlayingEventOfType(SWTDEventType.ARENA) == true)
       {
           // Arena events keep the tower without decoration.
           return;
       } 
       
        Spawner3DAssetController controller = this.assetController as Spawner3DAssetController;
        // The decoration is loaded only when the controller has a proxy that holds no prefab yet.
        if (controller != null && controller.decorationProxy != null && controller.decorationProxy.Prefab == null)
        {            
            AssetBundleInfo info = MiniGameManager.instance.GetTowerDecorationAssetBundleinfo();
            this.StartCoroutine(controller.decorationProxy.ChangeAssetCoroutine(info.assetName , info.bundleId , -1)); 
        }
    }
}
