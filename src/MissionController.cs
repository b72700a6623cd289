/*
 * Loads a mission and tracks its waves. InitializeCoroutine takes the mission definition from
 * MiniGameManager and starts background music loading without waiting for it. It then waits for
 * the map to load and configure, deposits the starting coins and builds the wave list. Each loaded
 * subwave reports its end to SubWaveFinishedHandler, which lowers remaningSubwaves so
 * HasPendingWaves can tell whether any subwave is still running. CreateSpecialChallengeWave
 * cancels every loaded subwave and returns a separate wave whose subwaves report to
 * MiniGameManager instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.ABM;
using BridaFen.Common.Singleton;
using UnityEngine;

public class MissionController : DisposableSingleton<MissionController>
{
    public const float MAP_LAYER_DEPTH = 0f; // default camera set up in MiniGameScene
    public const float BUILDABLE_LAYER_DEPTH = -0.5f;
	public const float UI_LAYER_DEPTH = -1f;
	public const float FAR_ENTITY_LAYER_DEPTH = -500f;

	public Transform heroesContainer;
	public Transform enemiesContainer;
	public Transform towersContainer;
	public Transform spawnsContainer;
	public Transform particlesContainer;

    public GameObject ExitIndicatorPrefabLightSide;
    public GameObject ExitIndicatorPrefabDarkSide;

    // because the MapProxy does not exist anymore, now it is the map Controller that holds the MapObject
    // this object is created from the missionAssetPath
    private MapObject _map;
    /// <summary>
    /// Loads the map prefab. Only LoadMap sets _map from it, and _map is left unset if loading
    /// fails.
    /// </summary>
    public PrefabProxy mapPrefabProxy;

    public MapObject map
    {
        get { return _map; }
    }

    public List<Wave> waves;

    public int wavesSpawned { get; set; }

    public IEActivator[] interactiveElements;
    public MiniGameAnimTriggerByWave[] animTriggersbyWave;


    public Wave currentWave;

    public int difficulty;

    [NonSerialized]
    public MissionDM missionDM;

    /// <summary>
    /// Counts subwaves that have not yet reported finishing. LoadWaves and
    /// CreateSpecialChallengeWave raise it, and SubWaveFinishedHandler lowers it.
    /// </summary>
    public int remaningSubwaves;

    public event Action onSubwaveFinished;

    [HideInInspector]
    public bool missionFinished;

    public int debrisDestroyedQuantity;
    public int initialDebrisQuantity;

    public System.Collections.IEnumerator InitializeCoroutine(string missionId, int _missionLevel)
    {
        Log.Info("[SWTD-6847] MissionController.InitializeCoroutine +");
        difficulty = _missionLevel;
        missionDM = MiniGameManager.instance.model.missionDefinition.missionDm;


        // start loading BGM

        StartCoroutine(LoadBGM(missionDM));

        // load the mission map
        // wait for it to complete

        yield return StartCoroutine(LoadMap(missionDM));

		// Starting coins are the base plus the base times each selected champion's bonus, rounded
		// up. Base 100 with bonuses 0.1 and 0.025 gives 112.5, so 113.
		float coins = missionDM.startingCoins;
		foreach (ChampionInstance champion in MiniGameManager.instance.selectedDeck.Values)
		{
			coins += missionDM.startingCoins * champion.scrapBonusPercentage;
		}

		int startingCoins = Mathf.CeilToInt(coins);

        if (MiniGameManager.instance.model.challengeDm != null)
        {
            InitialScrapsChallengeTypeDM initialScrapsChallengeTypeDM =
                MiniGameManager.instance.model.challengeDm.GetChallengeTypeDM<InitialScrapsChallengeTypeDM>();
            if (initialScrapsChallengeTypeDM != null)
            {
                // A challenge's initial scraps replace the computed amount entirely, champion
                // bonuses included.
                startingCoins = initialScrapsChallengeTypeDM.initialScraps;
            }
        }

		// This and LoadWaves run even if LoadMap stopped early after logging an error.
		Wallet.instance.Deposit(startingCoins);

        LoadWaves(MiniGameManager.instance.model.missionDefinition);

        Log.Info("[SWTD-6847] MissionController.InitializeCoroutine -");
    }

    /// <summary>
    /// Each call adds a new SoundProxy component to this GameObject. Music plays only if the clip
    /// loads; a missing name or clip just logs a warning.
    /// </summary>
    private IEnumerator LoadBGM(MissionDM missionDm)
    {
        if (string.IsNullOrEmpty(missionDm.bgmAssetName))
        {
            Log.Warning( "There is no BGM assigned to this map \"{0}\" -> [{1}]" + ", aborting BGM load",
                missionDm.mapAssetName, missionDm.bgmAssetName);
            yield break;
        }

        Log.Debug("Loading music for map {0}: {1}", missionDm.id, missionDm.bgmAssetName);

        //add a sound proxy
        SoundProxy proxy = gameObject.AddComponent<SoundProxy>();
        yield return StartCoroutine(proxy.ChangeAssetCoroutine(missionDm.bgmAssetName, missionDm.bgmBundleId, false));
        //load it
        if (proxy.audioClip == null)
        {
            Log.Warning("MissionController.LoadBGM error ... asset not found: {0}", missionDm.bgmAssetName);
            yield break;
        }

        Log.Debug("Playing BGM: {0}", proxy.audioClip.name);
        AudioManager.instance.PlayMusic(proxy.audioClip);
    }

    private IEnumerator LoadMap(MissionDM missionDM)
    {
        Log.Info("MissionController.LoadMap + ");
        GameObject missionObject = null;

		yield return StartCoroutine(mapPrefabProxy.ChangeAssetCoroutine(missionDM.mapAssetName,missionDM.mapBundleId,-2,true));

        // For the Mission Map to be showed, we need to also pre-load the assets associated to it (decorations and ui towers - if any)
        List<AssetBundleInfo> assetsInfo = new List<AssetBundleInfo>();
        assetsInfo.Add(MiniGameManager.instance.GetTowerDecorationAssetBundleinfo());
        assetsInfo.Add(MiniGameManager.instance.GetBuildableSpotAssetBundleinfo());

        yield return StartCoroutine(AssetBundleManager.instance.PreloadAssetBundles(assetsInfo, true));

        missionObject = mapPrefabProxy.Prefab;
		if (missionObject == null)
		{
            Log.Error("MissionController.LoadMap error .. asset not found {0} for mission id {1}",
                missionDM.mapAssetName, missionDM.id);
			yield break;
		}

		missionObject.transform.localScale = Vector3.one;
		missionObject.transform.position = Vector3.zero;
		missionObject.isStatic = true;

        // Without a MapObject the coroutine stops before Configure, so interactive elements, anim
        // triggers and the NavMesh2D setup are all skipped.
        _map = missionObject.GetComponent<MapObject>();

		if(_map == null)
		{
			Log.Error("MissionController.LoadMap... couldn find Map compoment on map of path:" + missionDM.mapAssetName);
			yield break;
		}

		_map.Configure();
        
		// GetComponentsInChildren without includeInactive collects only components on active
		// objects.
		interactiveElements = _map.GetComponentsInChildren<IEActivator>();
		animTriggersbyWave = map.GetComponentsInChildren<MiniGameAnimTriggerByWave>();

        AssetFactory.instance.AddMiniGameRealTimeHandlers(missionObject);
        
        NavMesh2D.Awake();

		Log.Info("MissionController.LoadMap - ");
	}

	/// <summary>
	/// True while any counted subwave has not yet reported finishing. After
	/// CreateSpecialChallengeWave it reflects the special wave's subwave count.
	/// </summary>
	public bool HasPendingWaves()
    {
        return remaningSubwaves > 0;
    }

    private void SubWaveFinishedHandler(Subwave subwave)
    {
        remaningSubwaves -= 1;
        // Unsubscribing means a second finish notice from the same subwave is not counted again.
        subwave.onSubwaveFinished -= SubWaveFinishedHandler;

		if(onSubwaveFinished != null)
        {
	        onSubwaveFinished();
	    }
    }

    /// <summary>
    /// Rebuilds waves from the mission's wave ids in order. A missing id list or missing wave data
    /// logs an error and leaves the list empty. Unknown ids are skipped with a warning, and the
    /// special wave id is left out. For example, ids w1, w2, w3 with w3 special, w1 holding 2
    /// subwaves and w2 holding 3, give two waves and remaningSubwaves 5.
    /// </summary>
    void LoadWaves(MiniGameSceneController.MissionDefinition missionDefinition)
    {
        waves = new List<Wave>();

        remaningSubwaves = 0;

        string specialWaveId = MiniGameManager.instance.model.specialWaveId;

        if (missionDefinition.missionDm.waveIds == null || missionDefinition.missionDm.waveIds.Length == 0)
        {
            Log.Error("Unable to start mission -> there is no info about waves ...");
            return;
        }

        if (missionDefinition.wavesDM == null || missionDefinition.wavesDM.Count == 0)
        {
            Log.Error("Unable to load waves. waves data is null or empty");
            return;
        }

        for (int i = 0; i < missionDefinition.missionDm.waveIds.Length; i++)
        {
            string waveId = missionDefinition.missionDm.waveIds[i];
            var currentWaveDM = missionDefinition.wavesDM.TryGetValue(waveId);
            if (currentWaveDM == null)
            {
                Log.Warning("WaveId {0} doesn't exists in mission definition waves ...Skipping ...", waveId);
                continue;
            }

            Dictionary<string, SubwaveDM> missionSubWavesDM = missionDefinition.subWavesDM;


            if (!string.IsNullOrEmpty(specialWaveId) && specialWaveId.Equals(waveId))
            {
                continue;
            }

            Wave currentMissionWave = new Wave(currentWaveDM, missionSubWavesDM);
            remaningSubwaves += currentMissionWave.subwavesCount;

            foreach (var subwave in currentMissionWave.subwaves)
            {
                subwave.onSubwaveFinished += SubWaveFinishedHandler;
            }

            waves.Add(currentMissionWave);
        }
    }

    /// <summary>
    /// Old subwaves are only flagged to stop spawning. The new wave is not added to waves, and its
    /// subwaves report to CheckSpecialWaveFinished rather than SubWaveFinishedHandler, so this
    /// class never lowers the count set here.
    /// </summary>
    public Wave CreateSpecialChallengeWave(WaveDM waveDM, Dictionary<string, SubwaveDM> subWavesDM)
    {
        // clean remaining waves
        waves.ForEach(w => w.subwaves.ForEach(sw => sw.CancelSpawn()));
        waves = new List<Wave>();
        remaningSubwaves = 0;
        Wave newWave = new Wave(waveDM, subWavesDM);
        remaningSubwaves += newWave.subwavesCount;
        foreach (var subwave in newWave.subwaves)
        {
            subwave.onSubwaveFinished += MiniGameManager.instance.CheckSpecialWaveFinished;
        }
        return newWave;
    }
}
