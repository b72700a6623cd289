/*
 * Starts the mini-game scene by waiting for the game to be online, creating the real-time clock
 * singleton, playing the music and taking its Model from the scene transition manager. When no
 * Model was passed, it builds one from the inspector debug fields and optional JSON assets. It
 * then fills the model's MissionDefinition from arena data or from a normal mission id, hands the
 * model to MiniGameManager for configuration and runs the intro. The dataLoaded flag links Start
 * to OnBeginTransitionIn, which holds the incoming transition until configuration is done. Leaving
 * the scene puts entities to sleep, disables wave markers and removes disposable singletons.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using System;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using Debug = UnityEngine.Debug;

public class MiniGameSceneController : SceneController
{
    /// <summary>
    /// Used only when the scene starts without a Model; a debug mission JSON replaces debugLevelId
    /// with the mission id it contains.
    /// </summary>
    public string debugLevelId;
    public int debugMissionLevel = 1;
    public int debugTowerLevel = 1;
    public string debugWaveId;
    public TextAsset debugMissionJson;
    public TextAsset debugDefinitionsJson;

    private MissionDefinition ParseArenaMissionData()
    {
        return MissionDataLoader.LoadArenaMissionData(model);
    }

    /// <summary>
    /// Data passed into the scene; missionDefinition is excluded from serialization and Start fills
    /// it in when it is missing.
    /// </summary>
    public class Model : SceneModel
    {
        public string missionId;
        public int difficulty;
        public int towerLevel;
        public bool startedFromEditor;
        public string missionUid;
        [NonSerialized] public MissionDefinition missionDefinition;
        public ChallengeDM challengeDm;
        public ArenaDM arenaDm;
        public List<ArenaWave> arenaWaves;
        public int epBoostUsed;
        public int challengeLevel;
        public string specialWaveId;
        public float challengeFrenzyMult;
        public string debugWaveId;
        public string arenaTowerSetId;
        public Action retryAction;
    }

    public AudioClip BGMusic;
    private Model model;
    /// <summary>
    /// Stays false until ConfigMinigame finishes, so the transition in waits for configuration but
    /// not for the intro.
    /// </summary>
    private bool dataLoaded;
    public GameObject planet_synergy_prefab;
    public GameObject team_synergy_prefab;
    public float synergyEffectTimeOut;
    IEnumerator Start()
    {
        Log.Info("[SWTD-6847] MiniGameSceneController.Start +");
        dataLoaded = false;

        yield return StartCoroutine(BridaFen.Common.Singleton.Singleton<InitializationManager>.instance.WaitForOnline());

        BridaFen.Common.Singleton.Singleton<MiniGameRealTime>.Instantiate();

        BridaFen.Common.Singleton.Singleton<AudioManager>.instance.PlayMusic(BGMusic);
       
        // The as-cast gives null when the current scene data is absent or of another type, which
        // sends Start down the debug path below.
        model = SceneTransitionManager.CurrentSceneDM as Model;

        if (model == null)
        {
            model = new Model();

            if (debugMissionJson != null)
            {
                // The freshly created model is replaced by the one parsed from JSON, which may
                // already carry a mission definition, arena data and a challenge.
                model = MissionDataLoader.LoadDebugMissionDefinition(debugMissionJson.text);
                debugLevelId = model.missionDefinition.missionDm.id;
                Log.Debug("debugLevelId: " + debugLevelId);
            }

            if (debugDefinitionsJson != null)
            {
                var data = JsonMapper.ToObject(debugDefinitionsJson.text);
                // Entries found by id are overwritten in place in ClientDataModel.current, before
                // PostProcess runs over the whole data model.
                AddDebugDefinitions(data);
                Log.Debug("Using debug definitions...");
            }

            // check dependencies between datamodels
            ClientDataModel.current.PostProcess();
            // These values overwrite what the JSON model held; setting startedFromEditor to true
            // keeps the arena branch below from rebuilding the mission.
            model.missionId = debugLevelId;
            model.difficulty = debugMissionLevel;
            model.towerLevel = debugTowerLevel;
            model.startedFromEditor = true;
            model.debugWaveId = debugWaveId;
        }

        // Arena missions are rebuilt from arena data only when not started from the editor.
        // Otherwise a normal mission is loaded by id only when the id is non-empty and no
        // definition exists yet, so a definition parsed from debug JSON is kept.
        if (model.arenaDm != null && !model.startedFromEditor)
        {
            model.missionDefinition = ParseArenaMissionData();

            if (model.arenaWaves != null && model.arenaWaves.Count > 0)
            {
                // The bracket comes from the first wave's config; if that config is missing the
                // arena keeps its current bracket.
                var firstArenaWave = ClientDataModel.current.arenaWaveConfigsDM.TryGetValue(model.arenaWaves[0].waveId);

                if (firstArenaWave != null)
                {
                    model.arenaDm.currentBracket = firstArenaWave.bracket;
                }
            }
        }
        else if (!string.IsNullOrEmpty(model.missionId) && model.missionDefinition == null)
        {
            // Returns null when the mission or its difficulty entry is missing from the data
            // model.
            model.missionDefinition = MissionDataLoader.LoadNormalMissionData(model.missionId, model.specialWaveId);
        }

        var profile = UserProfileManager.instance.userProfile;

        // Arena runs cache hero stats first; for every mission type the stats cache is then
        // switched off.
        if(model.arenaDm != null)
        {
            profile.CacheHeroStats(true);
        }
        profile.enableStatsCache = false;

        // Retry restarts the same mission data at the same difficulty.
        model.retryAction = RetryMission;

        Log.Info("[SWTD-6847] MiniGameSceneController.Start before ConfigMinigame");

        yield return StartCoroutine(MiniGameManager.instance.ConfigMinigame(model));

        Log.Info("[SWTD-6847] MiniGameSceneController.Start after ConfigMinigame");

        dataLoaded = true;

        yield return StartCoroutine(MiniGameManager.instance.IntroCoroutine());

        Log.Info("[SWTD-6847] MiniGameSceneController.Start after IntroCoroutine");

        Log.Info("[SWTD-6847] MiniGameSceneController.Start -");
    }

    /// <summary>
    /// Polls once per frame until Start has finished configuring, then runs the base transition.
    /// </summary>
    public override IEnumerator OnBeginTransitionIn()
    {
        while (!dataLoaded)
        {
            Log.Info("[SWTD-6847] MiniGameSceneController.OnBeginTransitionIn waiting for dataLoaded");
            yield return null;
        }
        yield return StartCoroutine(base.OnBeginTransitionIn());
    }

    /// <summary>
    /// The base transition out runs first; disposable singletons are removed last, after entities
    /// and wave markers are stopped.
    /// </summary>
    public override IEnumerator OnBeginTransitionOut()
    {
        yield return StartCoroutine(base.OnBeginTransitionOut());
        if (EntityFactory.instance != null)
        {
            EntityFactory.instance.PutAllEntitiesToSleep();
        }

        foreach (var waveMarker in WaveMarkerUI.instance.waveMarkers)
        {
            waveMarker.enabled = false;
        }

        DisposableSingletonManager.RemoveAllDisposableSingletons();
    }

    #region debug
    /// <summary>
    /// Applies balance overrides from a debug JSON holding towers, amounts, statuses and
    /// skillScopes arrays. An entry whose id is not already in the data model is logged and
    /// skipped, and a found entry has each listed field overwritten.
    /// </summary>
    void AddDebugDefinitions(JsonData data)
    {
        for (int i = 0; i < data["towers"].Count; i++)
        {
            var jsonTower = data["towers"][i];
            if (!ClientDataModel.current.towersDM.ContainsKey(jsonTower["id"].GetString()))
            {
                Log.Error("Debug Json; Couldn't Find tower of id " + jsonTower["id"]);
                continue;
            }

            var towerDM = ClientDataModel.current.towersDM[(string)jsonTower["id"]];

            towerDM.damage = (int)jsonTower["damage"];
            towerDM.detectionRange = (float)jsonTower["detectionRange"];
            towerDM.attackSpeed = (float)jsonTower["attackSpeed"];
            towerDM.spawnAmount = (int)jsonTower["spawnAmount"];
            towerDM.spawnDelay = (float)jsonTower["spawnDelay"];
            towerDM.buildCost = (int)jsonTower["buildCost"];
            towerDM.sellPrice = (int)jsonTower["sellPrice"];
            towerDM.useAutoAttack = (bool)jsonTower["useAutoAttack"];
            towerDM.targetsAmount = (int)jsonTower["targetsAmount"];
            towerDM.bulletSpeed = (float)jsonTower["bulletSpeed"];
            towerDM.accuracy = (float)jsonTower["accuracy"];
            towerDM.shieldPenetration = (float)jsonTower["shieldPenetration"];
            towerDM.armorPenetration = (float)jsonTower["armorPenetration"];
            towerDM.delayBetweenShots = (float)jsonTower["delayBetweenShots"];
        }

        for (int i = 0; i < data["amounts"].Count; i++)
        {
            var jsonAmounts = data["amounts"][i];
            if (!ClientDataModel.current.ammountsDM.ContainsKey(jsonAmounts["id"].GetString()))
            {
                Log.Error("Debug Json; Couldn't find Amount of id " + jsonAmounts["id"]);
                continue;
            }

            var amountDM = ClientDataModel.current.ammountsDM[(string)jsonAmounts["id"]];
            amountDM.value = (float)jsonAmounts["value"];
            amountDM.amountType = ParseUtility.ParseEnum<AmountType>(jsonAmounts["amountType"].GetString(), "AddDebugDefinitions amountDM");
            // The amount type is parsed from its name, while the reference is read as an integer
            // and cast to the enum.
            amountDM.reference = (AmountReference)jsonAmounts["reference"].GetInt();

        }

        for (int i = 0; i < data["statuses"].Count; i++)
        {
            var jsonStatuses = data["statuses"][i];
            if (!ClientDataModel.current.statusesDM.ContainsKey(jsonStatuses["id"].GetString()))
            {
                Log.Error("Debug Json; Couldn't find Status of id " + jsonStatuses["id"]);
                continue;
            }

            var statusDm = ClientDataModel.current.statusesDM[(string)jsonStatuses["id"]];
            statusDm.duration = (float)jsonStatuses["duration"];
        }
        for (int i = 0; i < data["skillScopes"].Count; i++)
        {
            var jsonSkillScopes = data["skillScopes"][i];
            if (!ClientDataModel.current.skillScopesDM.ContainsKey(jsonSkillScopes["id"].GetString()))
            {
                Log.Error("Debug Json; Couldn't find Status of id " + jsonSkillScopes["id"]);
                continue;
            }

            var skillScopeDm = ClientDataModel.current.skillScopesDM[(string)jsonSkillScopes["id"]];
            skillScopeDm.skillScopeType = ParseUtility.ParseEnum<SkillScopeType>(jsonSkillScopes["skillScopeType"].GetString(),
                    "AddDebugDefinitions skillScopeDM");
            skillScopeDm.radius = (float)jsonSkillScopes["radius"];
            skillScopeDm.angle = (float)jsonSkillScopes["angle"];
            skillScopeDm.distanceLimit = (float)jsonSkillScopes["distanceLimit"];
        }
    }

    #endregion

    private void RetryMission()
    {
        MissionUtils.StartMission(model.missionDefinition.missionDm, model.difficulty, false);
    }

    /// <summary>
    /// A mission together with the waves, subwaves and enemy groups it uses, each keyed by id, plus
    /// enemy levels; the constructor leaves no container null.
    /// </summary>
    public class MissionDefinition
    {
        public MissionDM missionDm;

        public Dictionary<string, WaveDM> wavesDM;

        public Dictionary<string, SubwaveDM> subWavesDM;

        public Dictionary<string, EnemyGroupDM> enemyGroupsDM;

        public List<int> enemyLevels = new List<int>();

        public MissionDefinition()
        {
            missionDm = new MissionDM();
            wavesDM = new Dictionary<string, WaveDM>();
            subWavesDM = new Dictionary<string, SubwaveDM>();
            enemyGroupsDM = new Dictionary<string, EnemyGroupDM>();
            enemyLevels = new List<int>();
        }
    }

}
