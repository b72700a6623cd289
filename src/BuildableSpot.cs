/*
 * Manages one tower spot in a minigame. ConfigureForMinigame sets up the spot's collider, hidden
 * range indicator, build mark and list of buildable towers, and may place a tower at start from
 * the arena setup, the tutorial id or prebuilt data. Taps are routed by state: a busy spot ignores
 * them, an occupied one forwards them to its building, and a free one opens the build display.
 * BuildCoroutine withdraws coins, creates a tower asynchronously and lets it occupy the spot.
 * isBusy is raised around each tower creation and cleared in its callback, while _occupant and the
 * mark's visibility change together in Occupy and Unoccupy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common.Singleton;
using UnityEngine;
using Holoville.HOTween;
using BridaFen.ABM;

public class BuildableSpot : MonoBehaviour
{
    //assets measures
    private const float ASSET_WIDTH = 56.5f;

    //interaction measures
    private const float COLLIDER_SIZE_RADIUS = 30;

    public Texture GizmoTexture;
    public string preBuiltEntityId;
    public GameObject rangeIndicator;

    /// <summary>
    /// The building on this spot, or null when the spot is free. Occupy sets it, Unoccupy clears
    /// it, and isOccupied is derived from it.
    /// </summary>
    public IBuilding _occupant;

    /// <summary>
    /// Towers offered for this spot. ConfigureForMinigame fills it with the available towers that
    /// name no required_TowerId.
    /// </summary>
    private List<TowerDM> towerDMs = new List<TowerDM>();
    private GameObject buildableMark;
    private bool _isBuildableMarkVisible;

    /// <summary>
    /// The negative height flips the rect so the texture is centred on the spot. For example, a
    /// 64x32 texture at (100, 200) gives x 68, y 216, width 64 and height -32, which spans y 184 to
    /// 216.
    /// </summary>
    public void DrawTextureGizmo()
    {
        if(GizmoTexture != null)
        {
            var a = GizmoTexture.width;
            var b = GizmoTexture.height;

            Gizmos.DrawGUITexture(new Rect(transform.position.x - (a/2),
                 transform.position.y + (b/2),
                 a,
                 -b),
                GizmoTexture);
        }
    }

    public void OnDrawGizmos()
    {
        this.DrawTextureGizmo();
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + (transform.up * 70));
    }

    //PROPERTIES
    public bool isOccupied
    {
        get { return occupant != null; }
    }

    public IBuilding occupant
    {
        get { return _occupant; }
    }

    /// <summary>
    /// True while a tower is being created for this spot. OnTap ignores taps until the creation
    /// callback clears it.
    /// </summary>
    public bool isBusy
    {
        get; set;
    }

    public List<TowerDM> TowerDMs
    {
        get { return towerDMs; }
    }

    private bool isBuildableMarkVisible
    {
        get { return _isBuildableMarkVisible; }

        // The setter toggles the mark object, so it needs buildableMark, which only
        // ConfigureForMinigame creates.
        set
        {
            _isBuildableMarkVisible = value;
            this.buildableMark.SetActive(_isBuildableMarkVisible);
        }
    }

    //in game references
    public BuildableSpotDisplay display { get; set; }

    /// <summary>
    /// Sizes the range object from the radius: x and z scale are twice the radius (radius 100 gives
    /// 200), and y is further multiplied by the cosine of MathUtils.PI/4. Passing no colour, or any
    /// colour equal to default(Color), shows white.
    /// </summary>
    public void ShowRangeIndicator(float radius, Color color = default(Color))
    {
        if(rangeIndicator == null)
        {
            Log.Error("ShowRangeIndicator: missing gameobject");
            return;
        }

        if (color == default(Color))
        {
            color = Color.white;
        }

        var scale = new Vector3(1, Mathf.Cos(MathUtils.PI/4), 1) * radius * 2;
        rangeIndicator.transform.localScale = scale;

        rangeIndicator.GetComponent<RangeDetectorPrefabComponent>().rangeDetectorMeshRenderer.material.color = color;
        rangeIndicator.SetActive(true);
    }

    public void HideRangeIndicator()
    {
        rangeIndicator.SetActive(false);
    }

    public void OnTap()
    {
        Log.Debug("BuildableSpot.OnTap(): isOccupied:{0}, isBusy:{1}", isOccupied, isBusy); 

        if(this.isBusy)
        {
            Log.Debug("BuildableSpot.OnTap() IS BUSY");
            return;
        }

        // An occupied spot hands the tap to its building instead of opening the build display.
        if (this.isOccupied)
        {
            Log.Debug("BuildableSpot.OnTap() IS OCCUPIED");
            this.occupant.OnTap();
            return;
        }

        Director.instance.LookAtPosition(this.transform.position);

        // Tutorial guard
        if (!TutorialState.IsDone)
        {
            if (TutorialState.currentStep == TutorialState.Step.MissionA_TapTowerSlot1 &&
                gameObject.name == "towerPoint1")
            {
                TutorialState.Advance();
            }
            else
            {
                Log.Debug("BuildableSpot.OnTap: blocked for tutorial");
                return;
            }
        }

        InputManager.instance.SelectSpot(this);
        BuildableSpotDisplayFactory.instance.CreateBuildableSpotDisplay(this);
    }

    public void OnUnTap()
    {
        Log.Debug("BuildableSpot.OnUnTap()");

        // The selection is cleared only if it still points here, so untapping this spot does not
        // drop another spot's selection.
        if (InputManager.instance.selectedSpot == this)
        {
            InputManager.instance.selectedSpot = null;
        }

        BuildableSpotDisplayFactory.instance.RemoveActualBuildableSpotDisplay();
        this.HideRangeIndicator();
    }

    /// <summary>
    /// Does the one-time setup, in this order: lock check, collider, range indicator, depth, then
    /// any starting tower. After that come the prebuilt entity, the tower list and the build mark.
    /// Locked status comes from the challenge's locked-spot rule, matched by this object's name.
    /// </summary>
    public void ConfigureForMinigame(MissionType missionType)
    {
        var isLocked = false;
        if(MiniGameManager.instance.model.challengeDm != null)
        {
            var lockedTowerSpotsChallengeTypeDM = MiniGameManager.instance.model.challengeDm.GetChallengeTypeDM<LockedTowerSpotsChallengeTypeDM>();
            if(lockedTowerSpotsChallengeTypeDM != null && lockedTowerSpotsChallengeTypeDM.IsTowerSpotLocked(gameObject.name))
            {
                isLocked = true;
            }
        }

        // A locked spot still gets its collider, but the collider is disabled.
        var collider = gameObject.AddComponent<SphereCollider>();
        collider.radius = COLLIDER_SIZE_RADIUS;
        collider.enabled = !isLocked;

        this.rangeIndicator = ((GameObject)Instantiate(BuildableSpotDisplayFactory.instance.rangeIndicatorPrefab));
        this.rangeIndicator.transform.parent = this.transform;
        this.rangeIndicator.transform.localPosition = Vector3.zero;
        this.rangeIndicator.SetActive(false);

        // Only z is changed; x and y keep their scene values.
        this.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, -0.5f);

        if(MiniGameManager.instance.model.arenaDm != null)
        {
            var towerSetupDm = ClientDataModel.current.towerSetupsDM.TryGetValue(MiniGameManager.instance.model.arenaTowerSetId);
            var currentDetails = towerSetupDm.towerSetupDetails.Where(w=>w.towerSpotId == this.gameObject.name).FirstOrDefault();
            // A spot missing from the arena tower setup disables this component and returns early.
            // It then gets no prebuilt entity, no tower list and no build mark.
            if(currentDetails == null)
            {
                Log.Debug("TowerSpot not present in arena towers def... unable to start tower spot id: {0}", this.name);
                this.enabled = false;
                return;
            }
            var towerInstance = new TowerInstance
            {
                towerDM = ClientDataModel.current.towersDM[currentDetails.towerId]
            };

            this.isBusy = true;

            // Runs when the factory finishes. isBusy is cleared in every case, but only a
            // TowerEntity gets the timed arena component, occupies the spot and is reported as
            // prebuilt.
            Action<IBuilding> onBuildingCreated = (building)=>
            {
                var tower = building as TowerEntity;
                if ( tower != null )
                {
                    tower.arenaTimedTowerComponent = tower.gameObject.AddComponent<ArenaEventTimedTowerEntityComponent>();
                    tower.arenaTimedTowerComponent.Configure(tower, currentDetails);
                    tower.ConfigureFromArena();

                    building.OccupySpot(this);

                    MiniGameManager.instance.reportGatherer.AddTowerPreBuilt(this.gameObject.name, tower.towerDM.id);
                }

                this.isBusy = false;
            };

            DisposableSingleton<EntityFactory>.instance.CreateTower(towerInstance,
                this.transform.GetPosition2D(),
                null,
                tower => onBuildingCreated(tower));
        }
        else if(!string.IsNullOrEmpty(preBuiltEntityId))
        {
            // The preBuiltEntityId field is honoured only while the tutorial is unfinished. Once
            // it is done, a set id just logs an error.
            if (TutorialState.IsDone)
            {
                Log.Error("BuildableSpot.ConfigureForMinigame... preBuiltEntityId is deprecated, tower spot: " + this.gameObject.name);
            }
            else if (ClientDataModel.current.towersDM.ContainsKey(preBuiltEntityId))
            {
                Action<IBuilding> onBuildingCreated = (hq) =>
                {
                    hq.OccupySpot(this);
                    this.isBusy = false;
                };

                var towerInstance = new TowerInstance
                {
                    towerDM = ClientDataModel.current.towersDM[preBuiltEntityId]
                };

                this.isBusy = true;

                DisposableSingleton<EntityFactory>.instance.CreateTower(towerInstance,
                    this.transform.GetPosition2D(),
                    null,
                    tower => onBuildingCreated(tower));
            }
        }

        // Runs after whichever branch above was taken, arena spots included, and is skipped only
        // for locked spots.
        if (!isLocked)
        {
            AddPreBuiltEntity();
        }

        // Towers that name a required_TowerId are left out of this spot's list.
        foreach (var tower in MiniGameManager.instance.availableTowersToBuild.Values)
        {
            if (string.IsNullOrEmpty(tower.required_TowerId))
            {
                this.towerDMs.Add(tower);
            }
        }

        this.buildableMark = Instantiate(BuildableSpotDisplayFactory.instance.BuildableMark) as GameObject;
        this.buildableMark.transform.parent = this.transform;
        this.buildableMark.transform.localPosition = Vector3.zero;

        // The mark's asset is swapped in a coroutine, so its visibility is set only after the load
        // finishes.
        StartCoroutine(ConfigureProxy(this.buildableMark.GetComponent<PrefabProxy>(), isLocked));
    }

    /// <summary>
    /// Loads either the blocked-spot asset or a decoration asset into the mark's proxy, then sets
    /// the mark's visibility. A missing proxy logs an error and leaves the mark as instantiated.
    /// </summary>
    IEnumerator ConfigureProxy(PrefabProxy proxy, bool isBlocked)
    {
        if (proxy == null)
        {
            Log.Error("BuildableSpot: Missing PrefabProxy in BuildableMark");
            yield break;    
        }

        if (isBlocked)
        {
            yield return StartCoroutine(proxy.ChangeAssetCoroutine(ClientDataModel.current.generalConfigDM.blockedTowerSpotAssetName, ClientDataModel.current.generalConfigDM.blockedTowerSpotBundleId));
        }
        else
        {
            var decorationBundleId = 0;
            string decorationAssetName = null;

            // In an arena event, the decoration comes from the first arena whose forceSide matches
            // the mission's. If none matches, the bundle id stays 0 and the asset name stays null.
            if (MiniGameManager.instance.IsPlayingEventOfType(SWTDEventType.ARENA))
            {
                foreach (var arena in ClientDataModel.current.arenasDM.Values)
                {
                    if(arena.forceSide != MiniGameManager.instance.model.missionDefinition.missionDm.forceSide)
                        continue;
                    
                    decorationBundleId = arena.towerDecorationBundleId;
                    decorationAssetName = arena.towerDecorationAssetName;
                    break;
                }
            }
            else
            {
                var ab = MiniGameManager.instance.GetBuildableSpotAssetBundleinfo();
                decorationBundleId = ab.bundleId;
                decorationAssetName = ab.assetName;
            }

            yield return StartCoroutine(proxy.ChangeAssetCoroutine(decorationAssetName, decorationBundleId));
        }

        // Visibility is decided after loading, so a tower that occupied the spot during the load
        // hides the mark. In an arena event the mark stays shown even on an occupied spot.
        this.isBuildableMarkVisible = !(this.isOccupied) || MiniGameManager.instance.IsPlayingEventOfType(SWTDEventType.ARENA);
    }

    /// <summary>
    /// Returns the first prebuilt entry whose mission id, difficulty and towerSpotId all match the
    /// current mission and this object's name. Returns null when there is no prebuilt table or no
    /// entry matches.
    /// </summary>
    PreBuiltEntityDM GetPreBuiltEntityDM()
    {
        PreBuiltEntityDM preBuiltEntityDM = null;

        if (ClientDataModel.current.preBuiltEntitiesDM == null)
        {
            return preBuiltEntityDM;
        }

        foreach (var entityDM in ClientDataModel.current.preBuiltEntitiesDM.Values)
        {
            if (entityDM.missionId != MiniGameManager.instance.model.missionDefinition.missionDm.id)
            {
                continue;
            }

            if (entityDM.difficulty != MiniGameManager.instance.model.difficulty)
            {
                continue;
            }

            if (entityDM.towerSpotId != gameObject.name)
            {
                continue;
            }

            preBuiltEntityDM = entityDM;
            break;
        }

        return preBuiltEntityDM;
    }

    /// <summary>
    /// Places the prebuilt tower for this spot, if there is one. The entity data is passed on to
    /// the factory, and the callback occupies the spot, reports the tower as prebuilt and clears
    /// isBusy.
    /// </summary>
    public void AddPreBuiltEntity()
    {
        var entityDM = GetPreBuiltEntityDM();
        if (entityDM == null)
        {
            return;
        }

        Action<IBuilding> onBuildingCreated = (hq) =>
            {
                hq.OccupySpot(this);
                MiniGameManager.instance.reportGatherer.AddTowerPreBuilt(gameObject.name, entityDM.towerId);
                this.isBusy = false;
            };

        if (ClientDataModel.current.towersDM.ContainsKey(entityDM.towerId))
        {
            var towerInstance = new TowerInstance
            {
                towerDM = ClientDataModel.current.towersDM[entityDM.towerId]
            };

            this.isBusy = true;

            DisposableSingleton<EntityFactory>.instance.CreateTower(towerInstance,
                this.transform.GetPosition2D(),
                entityDM,
                tower => onBuildingCreated(tower));
        }
        else
        {
            // An unknown tower id only logs. isBusy is left as it was and the spot stays free.
            Log.Error("BuildableSpot.AddPreBuiltEntity: Couldn't find tower of id " + entityDM.towerId);
        }
    }

    /// <summary>
    /// Builds a tower the player bought. The coins are withdrawn first, the mark and build display
    /// are closed, and the spot is held busy until the asynchronous creation completes.
    /// </summary>
    public IEnumerator BuildCoroutine(TowerDM towerDM, int buildCost)
    {
        // The sound plays before the withdrawal, so it plays even when the player cannot pay.
        this.PlayTowerBuildSound(towerDM);

        // If the withdrawal fails, nothing else changes: the mark, selection and busy flag stay as
        // they were.
        if (!Wallet.instance.Withdraw(buildCost))
        {
            yield break;
        }

        this.isBuildableMarkVisible = false;
        // Clears the selection, the build display and the range indicator before creation starts.
        this.OnUnTap();

        // The tower data is looked up again in the data model by id rather than using the passed
        // object.
        var towerInstance = new TowerInstance
        {
            towerDM = ClientDataModel.current.towersDM[towerDM.id]
        };

        this.isBusy = true;

        AsyncResult<TowerEntity> asyncResult = DisposableSingleton<EntityFactory>.instance.
            CreateTowerAsync(towerInstance, this.transform.GetPosition2D());

        yield return StartCoroutine(asyncResult.WaitForCompletition());

        // On a null result the coins are given back and the spot takes taps again.
        if(asyncResult.value == null)
        {
            Log.Error("BuildableSpot. Build tower is null");
            Wallet.instance.Deposit(buildCost);
            this.isBusy = false;
            yield break;
        }

        asyncResult.value.OccupySpot(this);
        this.isBusy = false;
    }

    /// <summary>
    /// Uses the tower's own build sound when its id is set and found among the general sounds. An
    /// empty id or a missing sound falls back to the default build sound.
    /// </summary>
    private void PlayTowerBuildSound(TowerDM towerDm)
    {
        bool useDefaultBuildSound = false;
        if (string.IsNullOrEmpty(towerDm.buildSfxGeneralSoundId))
        {
            useDefaultBuildSound = true;
        }
        else
        {
            GeneralSoundDM generalSoundDm = ClientDataModel.current.generalSoundsDM.TryGetValue(towerDm.buildSfxGeneralSoundId);
            if(generalSoundDm != null)
            {
                AudioFactory.instance.LoadAndPLayAudio(new SoundAssetDM { soundAssetName = generalSoundDm.assetName, soundAssetBundleId = generalSoundDm.bundleId });
            }
            else
            {
                useDefaultBuildSound = true;
            }
        }

        if(useDefaultBuildSound)
        {
            AudioManager.instance.PlaySfx(InputManager.instance.defaultTowerBuildSound);
        }
    }

    /// <summary>
    /// The first occupant is kept: a second call while occupied only logs an error.
    /// </summary>
    public void Occupy(IBuilding building)
    {
        if(this.isOccupied)
        {
            Log.Error("BuildableSpot.Occupy...spot is already occupied.");
            return;
        }

        _occupant = building;
    }

    /// <summary>
    /// Frees the spot and shows the build mark again, which needs the mark that
    /// ConfigureForMinigame creates.
    /// </summary>
    public void Unoccupy()
    {
        _occupant = null;
        this.isBuildableMarkVisible = true;
    }
}
