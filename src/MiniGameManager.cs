/*
 * Runs one tower-defense mission from setup to result as a singleton. ConfigMinigame must finish
 * first: it builds the hero deck, buildable towers, kill tables, report, rule book and
 * special-wave manager, waits on MissionController initialization and asset preloading, and then
 * sets the flag that WaitForConfigure polls. IntroCoroutine plays the intro and starts the regular
 * or the arena wave flow. Enemy spawn events route deaths and escapes into coins, arena kill
 * tables and CheckAnticipateWave, which pulls the next wave forward once the field is clear.
 * GameFinished chooses a challenge special wave, a revive offer or the ending, and
 * GameFinishedCoroutine runs the ending at most once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BridaFen.Common.Singleton;
using System.Linq;

/* 
 * This class manages game flow(mission flow)
 * Tasks done by this class:
 * 		1) Manage lifecycle of a mission
 * 		2) Cache core modules
 * 		3) Manage Victory / Defeat flow
 * 		4) Track rewards
*/
public class MiniGameManager : DisposableSingleton<MiniGameManager>
{
	///////////////////
	// Parameters
	///////////////////
	#region PUBLIC_MEMBERS

	public event MinigameStartedHandler onMinigameStarted;
	/// <summary>
	/// Raised by the finish action in GameFinished, after time settings are reset and hero autoplay
	/// is turned off, and before GameFinishedCoroutine starts; it reuses the parameterless started
	/// delegate type.
	/// </summary>
	public event MinigameStartedHandler onMinigameFinished;
	/// <summary>
	/// Raised at the end of ReportWavePassed with the wave number just reported, after the per-wave
	/// report counters have been reset.
	/// </summary>
	public event WaveEndedReportingHandler onWaveEndedReporting;
	/// <summary>
	/// Raised by CheckAnticipateWave with the current wave and MissionController.wavesSpawned, only
	/// once no enemies remain; the arena flow subscribes HandleonWaveFinished to it to announce
	/// each following wave.
	/// </summary>
	public event Action<Wave, int> onWaveFinished;
	public event Action<Wave> onWaveStarted;
	public event BoosterSpawnAcquiredHandler onBoosterSpawnAcquired;

	public delegate void MinigameStartedHandler();
	public delegate void WaveEndedReportingHandler(int waveNum);
	public delegate void BoosterSpawnAcquiredHandler(BoosterSpawnPoint boosterSpawnPoint);


	/// <summary>
	/// Lets outside code raise onWaveStarted; the null check skips the call when nothing is
	/// subscribed.
	/// </summary>
	public void FireOnWaveStarted(Wave waveInstance) {
		if (onWaveStarted != null) {
			onWaveStarted(waveInstance);
		}
	}

	/// <summary>
	/// Same pattern as FireOnWaveStarted, for booster spawn points.
	/// </summary>
	public void FireOnBoosterSpawnAcquired(BoosterSpawnPoint boosterSpawnPoint) {
		if (onBoosterSpawnAcquired != null) {
			onBoosterSpawnAcquired(boosterSpawnPoint);
		}
	}

	// hasStarted
	private bool _hasStarted = false;

	/// <summary>
	/// Every assignment of true raises onMinigameStarted, even when the flag is already true;
	/// assigning false only clears the flag and raises nothing.
	/// </summary>
	public bool hasStarted
	{
		get 
		{ 
			return _hasStarted; 
		}

		set 
		{ 
			_hasStarted = value;

			if (_hasStarted && onMinigameStarted != null)
				onMinigameStarted();
		}
	}

	/// <summary>
	/// Turns true when GameFinishedCoroutine has gone through its end flow, or earlier in the
	/// editor branch, so other code can poll for the end of the mission request.
	/// </summary>
	public bool isMissionEndRequestCompleted { get; private set; }
	/// <summary>
	/// Filled by the asset load callback in ConfigureWaveStringAndTerrainTapAsset, so it stays null
	/// until that load has completed.
	/// </summary>
	public TerrainTapHandler terrainTapHandler { get; private set; }
	[NonSerialized] public WorldDM worldDM;
	[NonSerialized] public MissionDM missionDM;
	/// <summary>
	/// CheckAnticipateWave takes a pending wave's start as waveStartTime plus its delay minus
	/// waveReducedTime, and only ever grows waveReducedTime to bring that start closer; this class
	/// reads waveStartTime but never writes it.
	/// </summary>
	[NonSerialized] public float waveStartTime = 0;
	[NonSerialized] public float waveReducedTime = 0;
	public BaseRuleBook ruleBook;
	public MiniGameSceneController.Model model;
	/// <summary>
	/// Running coin totals by source; within this class only coinsAddedEnemyDeath is updated, in
	/// EnemyDeathHandler.
	/// </summary>
	public int coinsAddedEnemyDeath = 0;
	public int coinsAddedTowerSell = 0;
	public int coinsAddedCallEarlyWave = 0;

	// Arena current EventId
	private string _currentEventId;
	/// <summary>
	/// Set in ConfigMinigame from the current event for challenge and arena battles and passed to
	/// EndEventChallenge; it stays null for regular missions or when no current event exists.
	/// </summary>
	public string currentEventId { get { return _currentEventId; } }

	/// <summary>
	/// For arena battles ReportWavePassed appends each wave's kill delta to the first list; the
	/// second is only read here, indexed by wave number minus one.
	/// </summary>
	public List<int> enemiesKilledCountPerWave = new List<int>();
	public List<int> enemiesTotalCountPerWave = new List<int>();
	public FrenzyBarController frenzyBar;

	// Multiplier
	private float frenzyMultiplier;
	/// <summary>
	/// Returns the frenzy kill multiplier read in ConfigMinigame while frenzy mode is on, and 1
	/// otherwise.
	/// </summary>
	public float multipliers
	{
		get
		{
			return isFrenzyModeActive ? frenzyMultiplier : 1f;
		}
	}

	// FrenzyMode
	private Dictionary<int, int> frenzyActivationsCounterPerWave;
	private bool _isFrenzyModeActive = false;
	private bool arenaDidStopSpecialWave = false;

	/// <summary>
	/// Arena kill counts nested as wave id, then enemy id, then timer type. AddGlobalArenaEnemyKill
	/// writes here outside frenzy and to frenzyKills during it, and the event-points estimate
	/// weights the two tables differently.
	/// </summary>
	private Dictionary<string, Dictionary<string, Dictionary<ArenaEnemyTimerType, int>>>
		regularKills = new Dictionary<string, Dictionary<string, Dictionary<ArenaEnemyTimerType, int>>>();
	private Dictionary<string, Dictionary<string, Dictionary<ArenaEnemyTimerType, int>>>
		frenzyKills = new Dictionary<string, Dictionary<string, Dictionary<ArenaEnemyTimerType, int>>>();


	/// <summary>
	/// Each assignment of true counts one activation under the current
	/// MissionController.wavesSpawned and bumps the report's total, even if frenzy was already on;
	/// assigning false just clears the flag. Example: two activations while wavesSpawned is 3 leave
	/// the entry for 3 at 2. The setter needs reportGatherer, so ConfigMinigame must have run.
	/// </summary>
	public bool isFrenzyModeActive
	{
		get { return _isFrenzyModeActive; }

		set
		{
			_isFrenzyModeActive = value;

			if (_isFrenzyModeActive)
			{
				int wave = DisposableSingleton<MissionController>.instance.wavesSpawned;

				if (frenzyActivationsCounterPerWave == null)
				{
					frenzyActivationsCounterPerWave = new Dictionary<int, int>();
				}

				if (frenzyActivationsCounterPerWave.ContainsKey(wave))
				{
					frenzyActivationsCounterPerWave[wave]++;
				}
				else
				{
					frenzyActivationsCounterPerWave.Add(wave, 1);
				}

				// Report frenzy token count
				reportGatherer.totalFrenzyActivations++;
			}
		}
	}

	/// <summary>
	/// Returns 0 when the dictionary was never created, meaning no activation yet, or when the wave
	/// has no entry; ReportWavePassed sends the result for arena waves.
	/// </summary>
	private int GetFrenzyActivationsCounterByWave(int waveNum)
	{
		if (frenzyActivationsCounterPerWave == null)
		{
			return 0;
		}

		if (frenzyActivationsCounterPerWave.ContainsKey(waveNum))
		{
			return frenzyActivationsCounterPerWave[waveNum];
		}
		else
		{
			return 0;
		}
	}

	// Upgrade Champions Token
	private Dictionary<int, int> upgradeChampionCounterPerWave;
	/// <summary>
	/// Counts the same way as frenzy mode: each true assignment adds one to the current wave's
	/// entry and one to the report's shield total, while false only clears the flag.
	/// </summary>
	public bool upgradeChampionsActive
	{
		get { return _upgradeChampionsActive; }
		
		set
		{
			_upgradeChampionsActive = value;
			
			if (_upgradeChampionsActive)
			{
				int wave = DisposableSingleton<MissionController>.instance.wavesSpawned;

				if (upgradeChampionCounterPerWave == null)
				{
					upgradeChampionCounterPerWave = new Dictionary<int, int>();
				}
				
				if (upgradeChampionCounterPerWave.ContainsKey(wave))
				{
					upgradeChampionCounterPerWave[wave]++;
				}
				else
				{
					upgradeChampionCounterPerWave.Add(wave, 1);
				}
				
				// Report shields used count
				reportGatherer.totalShieldsUsed++;
			}
		}
	}
	private bool _upgradeChampionsActive;

	/// <summary>
	/// Returns 0 for a missing dictionary or wave, as GetFrenzyActivationsCounterByWave does.
	/// </summary>
	private int GetUpgradeChampionsActivationsCounterByWave(int waveNum)
	{
		if (upgradeChampionCounterPerWave == null)
		{
			return 0;
		}
		
		if (upgradeChampionCounterPerWave.ContainsKey(waveNum))
		{
			return upgradeChampionCounterPerWave[waveNum];
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// A positive challenge level wins. In arena, the current wave's position in the wave list
	/// indexes the definition's enemy levels; a wave absent from the list (IndexOf gives -1) that
	/// matches the special wave id uses the config for maxWaveReachedId, and anything else logs and
	/// returns 1. Other missions index enemyLevels by difficulty minus one, so difficulty 1 reads
	/// element 0.
	/// </summary>
	public int MissionLevel
	{
		get
		{
			if (IsPlayingEventOfType(SWTDEventType.CHALLENGE) && model.challengeLevel > 0)
			{
				return model.challengeLevel;
			}
			else if (IsPlayingEventOfType(SWTDEventType.ARENA))
			{
				Wave currentWave = DisposableSingleton<MissionController>.instance.currentWave;
				int waveIndex = DisposableSingleton<MissionController>.instance.waves.IndexOf(currentWave);

				if (waveIndex >= 0)
				{
					return model.missionDefinition.enemyLevels[waveIndex];
				}
				else if(currentWave.waveDM.id == model.specialWaveId)
				{
					// Special wave level
					return ClientDataModel.current.arenaWaveConfigsDM[maxWaveReachedId].specialWaveEnemyLevel;
				}
				else
				{
					Log.Error(this, "Unable to set MissionLevel for Arena Mission... CurrentWave: {0}, waveIndex: {1}", currentWave.waveDM.id, waveIndex);
					return 1;
				}
			}
			int d = DisposableSingleton<MissionController>.instance.difficulty;
			return model.missionDefinition.enemyLevels[d - 1];
		}
	}

	/// <summary>
	/// Key into the arena wave configs used by MissionLevel for the special wave's enemy level;
	/// this class never assigns it.
	/// </summary>
	public string maxWaveReachedId;
	/// <summary>
	/// One tomb object per champion, added by PlaceDefaultDeadHeroPrefab and removed and destroyed
	/// by RemoveDefaultDeadHeroPrefab.
	/// </summary>
	public Dictionary<ChampionInstance, GameObject> activeTombs = new Dictionary<ChampionInstance, GameObject>();
	public GameObject deadHeroDefaultPrefab;

	/// <summary>
	/// Does nothing when UIManager is gone or no prefab is set. Otherwise spawns the tomb at the
	/// given position under the in-map UI, stores it by champion, replacing any earlier entry for
	/// that champion, and sets any ForceSideReferenceController child to the champion's force side.
	/// </summary>
	public void PlaceDefaultDeadHeroPrefab(ChampionInstance championInstance, Vector3 position)
	{
		if (DisposableSingleton<UIManager>.instance == null)
		{
			// App is shutting down
			return;
		}

		if (deadHeroDefaultPrefab != null)
		{
			GameObject deadHeroTomb = Instantiate(deadHeroDefaultPrefab, position, Quaternion.identity) as GameObject;
			deadHeroTomb.name = championInstance.championDM.name + "_bacta";
			deadHeroTomb.transform.parent = DisposableSingleton<UIManager>.instance.inMapUI.transform;
			activeTombs[championInstance] = deadHeroTomb;

			ForceSideReferenceController fscr = deadHeroTomb.GetComponentInChildren<ForceSideReferenceController>();
			
			if (fscr != null)
			{
				fscr.UpdateSide(championInstance.championDM.forceSide);
			}
		}
	}

	/// <summary>
	/// A champion without a stored tomb is ignored, so a second call for the same champion does
	/// nothing.
	/// </summary>
	public void RemoveDefaultDeadHeroPrefab(ChampionInstance championInstance)
	{
		if (!activeTombs.ContainsKey(championInstance))
		{
			return;
		}
		
		GameObject deadHeroTomb = activeTombs[championInstance];
		activeTombs.Remove(championInstance);
		Destroy(deadHeroTomb);
	}
	#endregion

	//////////////////////
	// Private Parameters
	//////////////////////
	#region PRIVATE_MEMBERS

	private float cachedEpBoostMultiplier = 1.0f;
	/// <summary>
	/// Keyed by deck champion instance id and built in ConfigMinigame from the final deck, so kills
	/// by champions outside that deck cannot be recorded.
	/// </summary>
	private Dictionary<string, HeroKills> heroKills;
	/// <summary>
	/// Holds one entry per TowerClass enum value, all created in ConfigMinigame.
	/// </summary>
	private Dictionary<TowerClass, TowerKills> towerKills;
	/// <summary>
	/// Enemy definition ids met this mission; drives the first-sight popup in ConfigureEnemy and is
	/// sent with the end request.
	/// </summary>
	private List<string> seenEnemies;
	/// <summary>
	/// Accumulated by AddCoinsForEarlyWave and sent only with the regular EndMission request.
	/// </summary>
	private int coinsForEarlyWaves = 0;
	/// <summary>
	/// Set at the end of ConfigMinigame and polled by WaitForConfigure.
	/// </summary>
	private bool isConfigured = false;

	#endregion

	/////////////////////////
	// Public Properties
	////////////////////////
	#region PUBLIC_MEMBERS
	
	// Towers available in this mission, Enemies / Traps
	public Dictionary<string, TowerDM> availableTowersToBuild;
	/// <summary>
	/// Filled only for challenges that carry an allowed-towers restriction.
	/// </summary>
	public Dictionary<string, TowerDM> blockedTowersToBuild;

	// items selected by user
	public Dictionary<string, ChampionInstance> selectedDeck;

	// Relevant to end
	[HideInInspector] public List<TowerPlacement> towerPlacements;
	/// <summary>
	/// These end-of-mission collections are recreated empty in ConfigMinigame and sent with the end
	/// request; within this class they are only allocated, not filled.
	/// </summary>
	[HideInInspector] public List<TowerPlacement> towerSales;
	[HideInInspector] public List<string> soldTowerSpotIds;
	[HideInInspector] public Dictionary<string, UpgradedTowerSpots> upgradedTowerSpots;
	[HideInInspector] public Dictionary<string, int> spawnedEnemies;
	[HideInInspector] public bool showingWaveDialog;

	#endregion
	
	/////////////
	// Main
	/////////////
	#region PUBLIC_MEMBERS

	public SpecialWaveManager specialWaveManager;

	#endregion

	//////////////////////
	// Private parameters
	/////////////////////
	#region PRIVATE_MEMBERS

	private float startTime;
	/// <summary>
	/// Revive offers in ascending sortIndex order; each lost non-arena game consumes one, so a
	/// mission can be revived at most as many times as there are revive definitions.
	/// </summary>
	private Queue<MissionReviveDM> reviveQueue;

	/// <summary>
	/// Adds a temporary preloader component, waits for its preload coroutine to finish, then
	/// destroys the component so it does not stay on the manager.
	/// </summary>
	private IEnumerator PreloadGameAssetsCoroutine()
	{
		Log.Info("[SWTD-6847] MiniGameManager.PreloadGameAssetsCoroutine +");
		MiniGameAssetsPreloader preloader = gameObject.AddComponent<MiniGameAssetsPreloader>();
		preloader.Initialize();
		yield return StartCoroutine(preloader.AssetsPreloadCoroutine());

		Destroy(preloader);
		Log.Info("[SWTD-6847] MiniGameManager.PreloadGameAssetsCoroutine -");
	}

	public bool debugNeverLoseorWin = false;
	public bool enableAreaAttackHelpers = false;
	public bool enableDamageNotifiers = false;
	public bool enableDebugOptions = false;
	/// <summary>
	/// PlayWinLoseBgm picks one of these four by the mission's force side and the result; an unset
	/// clip means no music change.
	/// </summary>
	public AudioClip winBgmLightSide;
	public AudioClip loseBgmLightSide;
	public AudioClip winBgmDarkSide;
	public AudioClip loseBgmDarkSide;
	/// <summary>
	/// Recreated in ConfigMinigame; the frenzy and upgrade setters and every report method write to
	/// it, so they need ConfigMinigame to have run.
	/// </summary>
	public ReportingUtils.MinigameReport reportGatherer;
	public RangeDetectorPrefabComponent rangeDetectorPrefab;
	
	//////////////////////
	// Private functions
	/////////////////////

	public IEnumerator IntroCoroutine()
	{
		// Waits for the rule book's intro before any wave flow starts; the rule book is created in
		// ConfigMinigame, so that must have finished.
		yield return StartCoroutine(ruleBook.PlayMissionIntro());

		// Arena missions trigger only the first wave and chain the rest through onWaveFinished,
		// while other missions schedule markers for every wave at once.
		if (IsPlayingEventOfType(SWTDEventType.ARENA))
		{
			StartArenaMiniGame();
		}
		else 
		{
			StartMinigame();
		}
		// Input is initialized only after the wave flow has been started.
		DisposableSingleton<InputManager>.instance.Initialize();
	}

	/// <summary>
	/// Must run as a coroutine and finish before IntroCoroutine. It yields several times, so other
	/// code can see a half-built state between frames; isConfigured marks the point where setup is
	/// done.
	/// </summary>
	public IEnumerator ConfigMinigame(MiniGameSceneController.Model _model)
	{
		Log.Info("[SWTD-6847] MiniGameManager.ConfigMinigame +");
		// Game time settings are applied before the start time is sampled further down.
		MiniGameRealTime.instance.SetMiniGameTimeSettings();
		this.model = _model;
		CharacterDisplayFactory.instance.playerForceSide = this.model.missionDefinition.missionDm.forceSide;
		// listen to spawned enemies
		DisposableSingleton<EntityFactory>.instance.OnEnemySpawned += ConfigureEnemy;
		// Both spawn subscriptions are made before MissionController initializes, so every spawn
		// created from then on goes through ConfigureEnemy or ConfigureSpawn.
		DisposableSingleton<EntityFactory>.instance.OnSpawnSpawned += ConfigureSpawn;
		
		// Assign Mission and World Data Model
		missionDM = _model.missionDefinition.missionDm;
		worldDM = missionDM.worldDM;
		// Assign current event ID for Arena Event
		UserProfile userProfile = Singleton<UserProfileManager>.instance.userProfile;

		// IsPlayingEventOfType reads model and missionDM, which is why they are assigned above. A
		// missing current event only logs a warning and leaves the event id null.
		if (IsPlayingEventOfType(SWTDEventType.CHALLENGE) || IsPlayingEventOfType(SWTDEventType.ARENA))
		{
			SWTDEventDM anEvent = SWTDEventManager.instance.currentEvent;
			
			if (anEvent == null)
			{
				Log.Warning("Trying to play an event with null ID!!!!!!!!");
			}
			else 
			{
				_currentEventId = anEvent.id;
			}
		}

		// Frenzy and Special wave setup
		frenzyMultiplier = ClientDataModel.current.arenaControlVarsDM.frenzyMultiplierPerKill;

		// initialize kills
		heroKills = new Dictionary<string, HeroKills>();
		// Starts empty; the branches below replace it with a saved deck, keep it empty for no-hero
		// challenges, or add a single tutorial hero.
		selectedDeck = new Dictionary<string, ChampionInstance>();

		if (TutorialState.IsDone)
		{
			if (IsPlayingEventOfType(SWTDEventType.ARENA) && !model.startedFromEditor)
			{
				// Arena battles use the arena deck and look up the event-point boost whose
				// quantity equals the boost spent; without a match the multiplier keeps its
				// default of 1.
				selectedDeck = userProfile.currentArenaDeck(DisposableSingleton<MiniGameManager>.instance.model.missionDefinition.missionDm.forceSide);

				EventPointsBoostDM epBoostDM = ClientDataModel.current.eventPointsBoostDM.Values.FirstOrDefault(b => b.quantity == model.epBoostUsed);
				
				if (epBoostDM != null)
				{
					cachedEpBoostMultiplier = epBoostDM.multiplier;
				}
			}
			else if (IsPlayingEventOfType(SWTDEventType.CHALLENGE)
			         && model.challengeDm.GetChallengeTypeDM<NoHeroesChallengeTypeDM>() != null)
			{
				// This challenge needs no heroes
			}
			else
			{
				selectedDeck = userProfile.currentDeck(DisposableSingleton<MiniGameManager>.instance.model.missionDefinition.missionDm.forceSide);
			}
		}
		else
		{
			// During the tutorial only these two steps receive a hero; any other step leaves the
			// deck empty.
			if (TutorialState.currentStep == TutorialState.Step.WelcomeDialog)
			{
				ChampionInstance tutorialHero = null;
				tutorialHero = TutorialMissionAController.GetTutorialChampionInstance();
				selectedDeck[tutorialHero.id] = tutorialHero;
			}
			else if (TutorialState.currentStep == TutorialState.Step.MissionB_Begin)
			{
				ChampionInstance tutorialHero = null;
				tutorialHero = TutorialMissionBController.GetTutorialChampionInstance(0);
				selectedDeck[tutorialHero.id] = tutorialHero;
			}
		}

		//load up debug heroes if the deck is empty and we are testing from the editor
		//if the deck is still empty, hope for the best
		if(selectedDeck == null || selectedDeck.Count == 0)
		{
			//load from debug, forceside, up to 4 heroes
			if(model.startedFromEditor)
			{
				// Walks the profile's champions in dictionary order, adding those on the mission's
				// side, and stops once four champions have been examined whatever their side; the
				// result is also written back as the profile's deck for that side. Example: if the
				// first four hold two light-side champions, a light-side mission gets those two.
				if(selectedDeck == null)
				{
					selectedDeck = new Dictionary<string, ChampionInstance>();
				}
				ForceSide side = this.model.missionDefinition.missionDm.forceSide;
				int maxDebugHeroes = 4, currentHeroes = 0;
				List<string> newDbDeck = new List<string>();

				foreach(var champion in userProfile.champions.Values)
				{
					if(champion.championDM.forceSide == side)
					{
						selectedDeck[champion.id] = champion;
						newDbDeck.Add(champion.id);
					}
					
					++currentHeroes;

					if(currentHeroes >= maxDebugHeroes)
					{
						break;
					}
				}

				if(side == ForceSide.LIGHT_SIDE)
				{
					userProfile.decks.lightSide = newDbDeck.ToArray();
					userProfile.lightSideCachedDeck = selectedDeck;
				}
				else
				{
					userProfile.decks.darkSide = newDbDeck.ToArray();
					userProfile.darkSideCachedDeck = selectedDeck;
				}
			}
		}

		// Each deck hero gets empty enemy and spawn kill tables. An empty deck only logs a warning
		// and leaves heroKills empty, so AddHeroKill later finds no entry.
		if (selectedDeck != null && selectedDeck.Count > 0)
		{
			foreach (ChampionInstance hero in selectedDeck.Values)
			{
				HeroKills hkills = new HeroKills();
				hkills.enemies = new Dictionary<string, int>();
				hkills.spawns = new Dictionary<string, int>();
				heroKills.Add(hero.id, hkills);
			}
		}
		else
		{
			Log.Warning("Unable to initialize hero kills, there is no data for current user deck");
		}
		
		towerKills = new Dictionary<TowerClass, TowerKills>();
		// Iterating the enum's values gives every tower class its own empty table, so AddTowerKill
		// finds an entry for any declared class.
		foreach (TowerClass t in System.Enum.GetValues(typeof(TowerClass)))
		{
			TowerKills tKills = new TowerKills();
			tKills.enemies = new Dictionary<string, int>();
			tKills.spawns = new Dictionary<string, int>();
			towerKills.Add(t, tKills);
		}

		// init UI
		DisposableSingleton<UIManager>.instance.SetGameType();
		// Needs model and missionDM set above, since the tower rules depend on event type and
		// mission id.
		InitializeAvailableTowers();

		seenEnemies = new List<string>();
		towerPlacements = new List<TowerPlacement>();
		towerSales = new List<TowerPlacement>();
		soldTowerSpotIds = new List<string>();
		upgradedTowerSpots = new Dictionary<string, UpgradedTowerSpots>();
		spawnedEnemies = new Dictionary<string, int>();

		// Read in GameFinishedCoroutine to report the time spent, in game time.
		startTime = MiniGameRealTime.instance.time;

		reportGatherer = new ReportingUtils.MinigameReport();
		reportGatherer.missionDM = missionDM;
		reportGatherer.missionUid = model.missionUid;
		reportGatherer.fastForward = false;
		reportGatherer.reviveAmount = 0;
		reportGatherer.autoPlay = false;
		reportGatherer.playerRankXP = 0;

		Log.Info("[SWTD-6847] MiniGameManager.ConfigMinigame before MissionController.instance.InitializeCoroutine");
		// Waits for MissionController to load the mission's waves and map; the Arsenal, rule book
		// and special wave manager are set up only after this returns.
		yield return StartCoroutine(DisposableSingleton<MissionController>.instance.InitializeCoroutine(model.missionId, model.difficulty));
		Log.Info("[SWTD-6847] MiniGameManager.ConfigMinigame after MissionController.instance.InitializeCoroutine");

		// configure objects with usersetup
		DisposableSingleton<Arsenal>.instance.Configure(selectedDeck);

		// initialize rule book
		ConfigureRuleBook();

		// initialize special wave
		ConfigureSpecialWaveManager();

		Log.Info("[SWTD-6847] MiniGameManager.ConfigMinigame before Preload");
		// Load all assets for preloading
		yield return StartCoroutine(PreloadGameAssetsCoroutine());
		Log.Info("[SWTD-6847] MiniGameManager.ConfigMinigame after Preload");

		// initialize director
		DisposableSingleton<Director>.instance.Initialize();

		// initialize rule book
		ruleBook.Initialize();

		// Relies on the map loaded by MissionController initialization above.
		reportGatherer.CalculateTowerBlockedSlots(DisposableSingleton<MissionController>.instance.map.buildableSpots);

		// Revives
		var reviveList          = new List<MissionReviveDM>(ClientDataModel.current.missionRevivesDM.Values);

		// Ascending by sortIndex, so the offer with the lowest index is made first.
		reviveList.Sort((a, b) => a.sortIndex - b.sortIndex);

		reviveQueue         = new Queue<MissionReviveDM>();

		foreach (var r in reviveList)
		{
			reviveQueue.Enqueue(r);
		}


		Singleton<AchievementUtils>.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NONE;

		// Nothing after this point yields, so a WaitForConfigure caller resuming on a later frame
		// also sees the steps below completed.
		isConfigured = true;

		if (IsPlayingEventOfType(SWTDEventType.ARENA))
		{
			// Arena battles report their pre-built towers once setup has finished.
			Reporting.EventArenaTowers(model.missionUid, reportGatherer.preBuiltTowers);
		}

		ConfigureWaveStringAndTerrainTapAsset();
		Log.Info("[SWTD-6847] MiniGameManager.ConfigMinigame -");
	}

	/// <summary>
	/// Yields one frame at a time until ConfigMinigame sets isConfigured; it keeps waiting for as
	/// long as configuration has not run.
	/// </summary>
	public IEnumerator WaitForConfigure()
	{
		while (!isConfigured)
		{
			yield return null;
		}
	}
	/// <summary>
	/// Rebuilds both tower dictionaries. Arena battles take one weighted random tower setup and
	/// return; challenges first mark disallowed towers as blocked and then fall through, like
	/// regular missions, to the unlock rules below.
	/// </summary>
	private void InitializeAvailableTowers()
	{
		availableTowersToBuild = new Dictionary<string, TowerDM>();
		blockedTowersToBuild = new Dictionary<string, TowerDM>();

		if (model.arenaDm != null
		    && ClientDataModel.current.towerSetupsDM != null
		    && ClientDataModel.current.towerSetupsDM.Count > 0)
		{
			List<TowerSetupDM> towerSetups = ClientDataModel.current.towerSetupsDM.Values.ToList();
			// Weights are rounded up to integers, so a setup weighted 0.2 counts as 1; the chosen
			// setup id is stored on the model for later use.
			TowerSetupDM towerSetup = towerSetups.Random(s => s.weight.CeilToInt());
			model.arenaTowerSetId = towerSetup.id;
	
			ArenaTowerSetupDetail[] towerDetails = ClientDataModel.current.towerSetupsDM[model.arenaTowerSetId].towerSetupDetails;
			
			for (int i = 0; i < towerDetails.Length; i++)
			{
				// Unknown tower ids in the setup are logged and skipped rather than added.
				TowerDM td = ClientDataModel.current.towersDM.TryGetValue(towerDetails[i].towerId);
				
				if (td != null)
				{
					availableTowersToBuild[td.id] = td;
				}
				else
				{
					Log.Warning("Trying to unlock a tower that doesn't exists... towerId: {0}", towerDetails[i].towerId);
				}
			}
			return;
		}
		else if (IsPlayingEventOfType(SWTDEventType.CHALLENGE))
		{
			// Go through all towers to check if requirements are met, mark the ones that  
			// are not as blocked. Take into account that the AllowedTowers restriction
			// has highest priority. For example, If Allowed Towers Cannon is allowed,
			// but Resource Tower is blocked by MaxResources, we still unlock resource tower 
			// as the Allowed Towers restriction has precedence
			
			// Check AllowedTowers restriction
			AllowedTowersChallengeTypeDM allowedTowersChallengeTypeDM  = null;
			allowedTowersChallengeTypeDM = model.challengeDm.GetChallengeTypeDM<AllowedTowersChallengeTypeDM>();
			
			if(allowedTowersChallengeTypeDM == null)
			{
				// Challenge is not picky. Should have all towers
				// We fill the availableTowersToBuild inside
				// Add Unlocked TOwer
			}
			else
			{
				// Compare it with all towers available, mark the not allowed ones as blocked
				foreach(TowerDM tower in ClientDataModel.current.towersDM.Values)
				{
					if (!allowedTowersChallengeTypeDM.IsTowerAllowed(tower.id))
					{
						blockedTowersToBuild.Add(tower.id, tower);
					}
				}
			}
		}
		
		// Without per-mission unlock data no tower becomes available; only a warning is logged.
		UserProfile userProfile = Singleton<UserProfileManager>.instance.userProfile;
		ForceSide playerSide = model.missionDefinition.missionDm.forceSide;
		ClientDataModel data = ClientDataModel.current;
		if(data.towersUnlockedByMissionDM != null
		   && data.towersUnlockedByMissionDM.Count > 0)
		{
			// In the editor and during the tutorial every tower definition becomes available and
			// no unlock rule applies.
			if(model.startedFromEditor || !TutorialState.IsDone)
			{
				//for development in editor and during the tutorial, all towers are available
				availableTowersToBuild = data.towersDM;
				Log.Debug("All towers unlocked!");
			}
			else
			{
				// Adds the towers unlocked by every mission the profile has progress on, limited
				// to missions on the player's side that have unlock data.
				if(userProfile.missions != null
				   && userProfile.missions.Count > 0)
				{
					var missionProgresses = userProfile.missions.Values.ToArray();
					for(int i = 0; i < missionProgresses.Length; ++i)
					{
						if(!data.towersUnlockedByMissionDM.ContainsKey(missionProgresses[i].id))
						{
							continue;
						}
						
						if(missionProgresses[i].forceSide != playerSide)
						{
							continue;
						}
	
						AddUnlockedTowers(missionProgresses[i].id);
					}
				}
				
				// The current mission's own unlocks are added even when the profile has no
				// progress entry for it yet.
				if (data.towersUnlockedByMissionDM.ContainsKey(this.missionDM.id))
				{
					// Last mission finished. Should have more towers for this last mission
					AddUnlockedTowers(this.missionDM.id);
				}
			}
		}
		else
		{
			Log.Warning("No towersUnlockedByMission data. Starting mission with no towers!");		
		}
	}
	/// <summary>
	/// Callers check the key first, since this indexer would throw for a mission without unlock
	/// data. Blank or whitespace-only ids are logged and skipped, and towers already available are
	/// not added twice.
	/// </summary>
	void AddUnlockedTowers(string missionId)
	{
		TowersUnlockedByMissionDM t = ClientDataModel.current.towersUnlockedByMissionDM[missionId];
		if(t == null 
		   || t.towerIds == null
		   || t.towerIds.Length == 0)
		{
			return;
		}

		for(int j = 0; j < t.towerIds.Length; ++j)
		{
			string towerId = t.towerIds[j];
			
			if(string.IsNullOrEmpty(towerId) || string.IsNullOrEmpty(towerId.Trim()))
			{
				//for some reason there are some data issues. this should not crash
				Log.Error("Empty unlock data for mission: {0}, position: {1}", missionId, j);
				continue;
			}
			else if(availableTowersToBuild.ContainsKey(towerId))
			{
				continue;
			}
			
			availableTowersToBuild.Add(towerId, ClientDataModel.current.towersDM[towerId]);
		}
	}

	/// <summary>
	/// Every spawned enemy gets death and escape handlers and rule book setup. Challenge and arena
	/// battles stop there; otherwise the first sight of each enemy type this mission may show the
	/// new-enemy popup, only after the tutorial and only if the profile's collection exists and
	/// lacks that enemy.
	/// </summary>
	private void ConfigureEnemy(EnemyEntity enemy)
	{
		enemy.onDeath += EnemyDeathHandler;
		enemy.onEscape += EnemyEscapedHandler;
		ruleBook.ConfigureEnemy(enemy);
		
		if (IsPlayingEventOfType(SWTDEventType.CHALLENGE) || IsPlayingEventOfType(SWTDEventType.ARENA))
		{
			return;
		}

		if (seenEnemies.Contains(enemy.enemyDM.id) == false)
		{
			// first time seeing enemy
			seenEnemies.Add(enemy.enemyDM.id);

			// Show Information Pop Up
			if (TutorialState.IsDone)
			{
				string[] enemiesCollection= Singleton<UserProfileManager>.instance.userProfile.enemiesCollection;
				if (enemiesCollection != null && !enemiesCollection.Contains(enemy.enemyDM.id))
				{
					DisposableSingleton<UIManager>.instance.ShowNewEnemy(enemy.enemyDM);
				}
			}
		}
	}

	/// <summary>
	/// Spawns need only the rule book's setup; they get no death or escape handlers here.
	/// </summary>
	private void ConfigureSpawn(SpawnEntity spawn)
	{
		ruleBook.ConfigureSpawn(spawn);
	}
	
	AssetBundleInfo towerDecorationABInfo;
	AssetBundleInfo buildableSpotABInfo;

	/// <summary>
	/// Computes once and caches. The cache counts as empty while the asset name is null or empty,
	/// so a world with no decoration name is looked up again on every call. The second tutorial
	/// mission uses a fixed world id from TutorialHardcodeManager instead of the mission's own
	/// world.
	/// </summary>
	public AssetBundleInfo GetTowerDecorationAssetBundleinfo()
	{
		if (string.IsNullOrEmpty(towerDecorationABInfo.assetName))
		{
			WorldDM theWorldToSearchFor = null;
			// Mission #2 is forced to be an Ice world.
			if (DisposableSingleton<MiniGameManager>.instance.missionDM.id == TutorialHardcodeManager.secondTutorialMissionId)
			{
				theWorldToSearchFor = ClientDataModel.current.worldsDM[TutorialHardcodeManager.hothWorldId];
			}
			else
			{
				theWorldToSearchFor = this.worldDM;
			}
			this.towerDecorationABInfo = new AssetBundleInfo()
			{
				assetName = theWorldToSearchFor.towerDecorationAssetName,
				bundleId = theWorldToSearchFor.towerDecorationBundle,
			};
		}
		return this.towerDecorationABInfo;
	}
	
	/// <summary>
	/// Same caching and tutorial world rule as the decoration info; the bundle id comes from the
	/// world's tower decoration bundle.
	/// </summary>
	public AssetBundleInfo GetBuildableSpotAssetBundleinfo()
	{
		if (string.IsNullOrEmpty(buildableSpotABInfo.assetName))
		{
			WorldDM theWorldToSearchFor = null;
			// Mission #2 is forced to be an Ice world.
			if (DisposableSingleton<MiniGameManager>.instance.missionDM.id == TutorialHardcodeManager.secondTutorialMissionId)
			{
				theWorldToSearchFor = ClientDataModel.current.worldsDM[TutorialHardcodeManager.hothWorldId];
			}
			else
			{
				theWorldToSearchFor = this.worldDM;
			}
			this.buildableSpotABInfo = new AssetBundleInfo()
			{
				assetName = theWorldToSearchFor.buildableSpotAssetName,
				bundleId = theWorldToSearchFor.towerDecorationBundle,
			};
		}
		return this.buildableSpotABInfo;
	}

	/// <summary>
	/// Escape missions get an EscapeRuleBook seeded with the mission's defense points, replaced by
	/// a challenge's defense points when the challenge defines them. Arena missions get an
	/// ArenaRuleBook. Other types only log an error and leave ruleBook as it was.
	/// </summary>
	private void ConfigureRuleBook()
	{
		switch (missionDM.missionType)
		{
		case MissionType.ESCAPE:
			
			int defensePoints = missionDM.defensePoints;
			
			if (IsPlayingEventOfType(SWTDEventType.CHALLENGE))
			{
				DefensePointsChallengeTypeDM defensePointsChallengeTypeDM = model.challengeDm.GetChallengeTypeDM<DefensePointsChallengeTypeDM>();
				
				if (defensePointsChallengeTypeDM != null)
				{
					defensePoints = defensePointsChallengeTypeDM.defensePoints;
				}
			}
			
			EscapeRuleBook rb1 = new EscapeRuleBook();
			rb1.Configure(defensePoints);
			ruleBook = rb1;
			break;
		case MissionType.ARENA:
			ArenaRuleBook rb2 = new ArenaRuleBook();
			ruleBook = rb2;
			break;
		default:
			Log.Error("ConfigureRuleBook... needs implementation");
			break;
		}
	}

	/// <summary>
	/// The manager type follows the event type; a regular mission gets the base SpecialWaveManager.
	/// </summary>
	private void ConfigureSpecialWaveManager()
	{
		if (IsPlayingEventOfType(SWTDEventType.CHALLENGE))
		{
			specialWaveManager = new ChallengeSpecialWaveManager();
		}
		else if (IsPlayingEventOfType(SWTDEventType.ARENA))
		{
			specialWaveManager = new ArenaSpecialWaveManager();
		}
		else
		{
			specialWaveManager = new SpecialWaveManager();
		}
	}

	// Handle GUI timeScale, song tune, etc
	public void FastForward()
	{
		// Speeds below 1 are first raised to 1; then the speed doubles, and anything at 8 or more
		// wraps back to 1. Cycle: 1, 2, 4, 8, 1; from 0.5 the result is 2.
		if (MiniGameRealTime.instance.timeScale < 1.0f)
		{
			MiniGameRealTime.instance.timeScale = 1.0f;
		}
	
		if (MiniGameRealTime.instance.timeScale >= 8)
		{			
			MiniGameRealTime.instance.timeScale = 1.0f;
		}
		else
		{
			MiniGameRealTime.instance.timeScale *= 2f;
		}
	}

	private void EnemyDeathHandler(InteracterEntity interacter)
	{
		// if there is no game currently going on, don't do anything
		if (DisposableSingleton<Wallet>.instance == null || DisposableSingleton<MiniGameManager>.instance == null) 
		{
			return;
		}
		
		// The cast relies on ConfigureEnemy being the only place this handler is subscribed, so
		// the sender is always an enemy.
		EnemyEntity enemy = interacter as EnemyEntity;

		// Enemies created by skills pay no coins and add no arena kills, but they still take part
		// in the anticipate check below.
		if (enemy.createdFromSkill == false)
		{
			DisposableSingleton<Wallet>.instance.Deposit(enemy.coinDrop);
			// + to account for coin bonus in the end
			DisposableSingleton<MiniGameManager>.instance.coinsAddedEnemyDeath += enemy.coinDrop;

			// If playing Arena, add enemy Kill
			if (IsPlayingEventOfType(SWTDEventType.ARENA))
			{
				AddGlobalArenaEnemyKill(enemy);
			}
		}
		else
		{
			Log.Debug("EnemyDeathHandler: Not processing enemyId {0} because was created from skill ...", enemy.gameObject.name);
		}

		// The anticipate check is skipped when the dying entity reports that it spawns enemies on
		// death.
		if (interacter.SpawnsEnemyOnDeath() == false)
		{
			CheckAnticipateWave();
		}
	}

	/// <summary>
	/// Special-wave kills are not counted. The target table depends on whether frenzy is on at the
	/// moment of the kill, and missing levels are created on the way down. Example: two kills of a
	/// timed enemy in wave W during frenzy leave frenzyKills[W][enemy][WITH_TIMER] at 2.
	/// </summary>
	private void AddGlobalArenaEnemyKill(EnemyEntity enemy)
	{
		// Ignore Special one.
		if (enemy.missionWaveId == model.specialWaveId)
		{
			return;
		}

		Dictionary<string, Dictionary<string, Dictionary<ArenaEnemyTimerType, int>>> targetWaveEnemiesDictionary = null;

		if (isFrenzyModeActive)
		{
			targetWaveEnemiesDictionary = frenzyKills;
		}
		else
		{
			targetWaveEnemiesDictionary = regularKills;
		}

		if (!targetWaveEnemiesDictionary.ContainsKey(enemy.missionWaveId))
		{
			targetWaveEnemiesDictionary[enemy.missionWaveId] = new Dictionary<string, Dictionary<ArenaEnemyTimerType, int>>();
		}

		if (!targetWaveEnemiesDictionary[enemy.missionWaveId].ContainsKey(enemy.enemyDM.id))
		{
			targetWaveEnemiesDictionary[enemy.missionWaveId][enemy.enemyDM.id] = new Dictionary<ArenaEnemyTimerType, int>();
		}

		ArenaEnemyTimerType arenaTimerType = enemy.hasRetreatTimer ? ArenaEnemyTimerType.WITH_TIMER : ArenaEnemyTimerType.NO_TIMER;

		if (!targetWaveEnemiesDictionary[enemy.missionWaveId][enemy.enemyDM.id].ContainsKey(arenaTimerType))
		{
			targetWaveEnemiesDictionary[enemy.missionWaveId][enemy.enemyDM.id][arenaTimerType] = 0;
		}

		targetWaveEnemiesDictionary[enemy.missionWaveId][enemy.enemyDM.id][arenaTimerType]++;
	}

	/// <summary>
	/// An escape clears the field just as a death does, so it triggers the same check.
	/// </summary>
	private void EnemyEscapedHandler(CharacterEntity character)
	{
		CheckAnticipateWave();
	}

	// if all enemies are down or have escaped, 
	// move up the time for spawing the next wave
	private void CheckAnticipateWave()
	{
		// Leaves the schedule alone during the tutorial, when no waves are pending, while any
		// enemy is alive, or while the current wave is still spawning.
		if (TutorialState.IsDone == false)
		{
			return;
		}
		if (!DisposableSingleton<MissionController>.instance.HasPendingWaves())
		{
			return;
		}
		if (DisposableSingleton<EntityFactory>.instance.enemiesCounter > 0)
		{
			return;
		}
		if (!DisposableSingleton<MissionController>.instance.currentWave.isDone)
		{
			// don't advance the wave if it's not finished spawning yet
			// otherwise we could reduce down time
			return;
		}

		// onWaveFinished fires only after all of those checks pass, so arena wave chaining depends
		// on the field being cleared.
		if (onWaveFinished != null)
		{
			onWaveFinished(DisposableSingleton<MissionController>.instance.currentWave, DisposableSingleton<MissionController>.instance.wavesSpawned);
		}


		// find earliest start time for a wave that hasn't spawned yet
		float earliestStartTime = float.MaxValue;
		List<Wave> waves = DisposableSingleton<MissionController>.instance.waves;
		for (int i = 0; i < waves.Count; ++i)
		{
			Wave eachWave = waves[i];
			if (eachWave.hasSpawned == false)
			{
				// A pending wave's effective start is waveStartTime plus its delay minus the
				// reduction so far; the minimum over all pending waves is kept.
				float eachWaveStartTime = waveStartTime + eachWave.waveDM.delay - waveReducedTime;
				earliestStartTime = Math.Min(earliestStartTime, eachWaveStartTime);
			}
		}

		// reduce that amount by current game time + anticipate wave preview duration
		float reduceTime = earliestStartTime - MiniGameRealTime.instance.time - ClientDataModel.current.missionsControlVarsDM.wavePreviewDuration - ClientDataModel.current.generalConfigDM.additionalWaveSpeedUpTime;  

		// it shouldn't go back in time
		reduceTime = Mathf.Clamp(reduceTime, 0, float.MaxValue);
		// Example: waveStartTime 10, delay 60 and no earlier reduction give a start of 70; at time
		// 40 with a preview of 5 and 3 extra seconds, reduceTime is 22, so the wave now starts at
		// 48, eight seconds from now. Negative values are clamped to 0, so the start is never
		// pushed later.
		waveReducedTime = waveReducedTime + reduceTime;
	}

	/// <summary>
	/// Counts one subwave as done before asking the special wave manager whether the whole special
	/// wave has ended.
	/// </summary>
	public void CheckSpecialWaveFinished(Subwave subwave)
	{
		DisposableSingleton<MissionController>.instance.remaningSubwaves--;

		specialWaveManager.CheckSpecialWaveFinished();
	}

	/// <summary>
	/// The special wave is built by the manager's own coroutine, started on this component.
	/// </summary>
	public void CreateSpecialWave()
	{
		StartCoroutine(specialWaveManager.CreateSpecialWaveCoroutine());
	}

	/// <summary>
	/// Polls each frame until the tutorial is done or reaches its transition-out step, then
	/// re-enters GameFinished with a win; by then the step no longer matches, so the tutorial
	/// branch is not taken again.
	/// </summary>
	public IEnumerator TutorialGameFinished()
	{
		while (!TutorialState.IsDone && TutorialState.currentStep != TutorialState.Step.MissionA_TransitionOut)
		{
			yield return 0;
		}

		GameFinished(MissionResult.WIN);
	}

	/// <summary>
	/// During the tutorial's mission-complete step the ending is deferred to TutorialGameFinished.
	/// </summary>
	public void GameFinished(MissionResult mResult)
	{
		if (TutorialState.IsDone == false && TutorialState.currentStep == TutorialState.Step.MissionA_MissionComplete)
		{
			StartCoroutine(TutorialGameFinished());
			return;
		}

		// A challenge won before its special wave was created or escaped spawns that wave instead
		// of ending, so the mission goes on.
		if (mResult == MissionResult.WIN && specialWaveManager.wasSpecialWaveCreated == false
		    && specialWaveManager.didSpecialWaveEscaped == false
		    && IsPlayingEventOfType(SWTDEventType.CHALLENGE))
		{
			CreateSpecialWave();
		}
		else
		{
			// Resets time scaling, turns off hero autoplay and raises onMinigameFinished before
			// the ending coroutine starts.
			Action finish = () =>
			{
				MiniGameRealTime.instance.ResetTimeSettings();
				HeroEntity.isAutoPlayEnabled = false;
			
				if (onMinigameFinished != null)
				{
					onMinigameFinished();
				}
			
				// do this in the end
				StartCoroutine(GameFinishedCoroutine(mResult));
			};
	
			// A non-arena loss with revives left pauses game time and offers the next revive; the
			// popup receives finish and a callback that starts ReviveCoroutine, which later
			// resumes the paused time.
			if (mResult == MissionResult.LOSE && reviveQueue.Count > 0 && !IsPlayingEventOfType(SWTDEventType.ARENA))
			{
				MiniGameRealTime.instance.PauseTime();
				var reviveDM = reviveQueue.Dequeue();
				PopupManager.ShowPopup(PopupDataModel.RevivePopup(reviveDM, finish, () =>
				{
					StartCoroutine(ReviveCoroutine(reviveDM));
				}));
			}
			else
			{
				finish();
			}
		}
	}

	/// <summary>
	/// Waits for the server revive callback, whatever its response, then records the revive,
	/// charges hard currency when the offer is priced in it, restores lives, stuns enemies, heals
	/// or revives heroes, waits for at least one hero, optionally casts the offer's skill and
	/// resumes time before notifying the rule book.
	/// </summary>
	private IEnumerator ReviveCoroutine(MissionReviveDM reviveDM)
	{
		bool isOn = false;
		SessionManager.instance.MissionRevive(missionDM.id, (resp) =>
		{
			isOn = true;
		});

		while (!isOn)
		{
			yield return null;
		}

		reportGatherer.reviveAmount += 1;

		// Hard-currency revives are logged as a Facebook app event and the price is then deducted.
		if (reviveDM.currencyId == KnownCurrency.asc.ToString())
		{
			FB.AppEvents.LogEvent("spentGems", (float)reviveDM.price, new Dictionary<string, object>() { { "fb_content_type", "Gems" } });

			yield return StartCoroutine(Singleton<IAPManager>.instance.UpdateHardCurrency(-(reviveDM.price)));
		}
		
		ruleBook.SetLives(reviveDM.defensePoints);
		
		// reset all hero and enemy defense points
		foreach (var ent in DisposableSingleton<EntityFactory>.instance.entities)
		{
			// Counters are incremented rather than set, so these effects stack with freezes and
			// silences from other sources; the delayed coroutines undo exactly one each, after 1.5
			// and 10 seconds of game time.
			if (ent.team == Entity.TEAM.PLAYER) continue;
			var enemy = ent as EnemyEntity;
			
			if (enemy == null) continue;
			
			enemy.frozenCounter++;
			enemy.silenceCounter++;
			StartCoroutine(DisableFrozenState(enemy, 1.5f));
			StartCoroutine(DisableSilenceState(enemy, 10.0f));
		}
		
		// heal hero
		foreach (HeroIconSelector icon in DisposableSingleton<UIManager>.instance.heroIconSelectorUIManager.heroIconSelectorDictionary.Values)
		{
			if (icon.heroEntity != null && !icon.heroEntity.deadFlag)
			{
				// Living heroes get a fraction of their max HP back, for example maxHp 400 with
				// hpRestorePercentage 0.5 heals 200; dead or missing heroes are revived through
				// their icon.
				var hpAmount = icon.heroEntity.maxHp * reviveDM.hpRestorePercentage;
				icon.heroEntity.ApplyHeal(hpAmount, false);
			}
			else
			{
				icon.ReviveChampionNow();
			}
		}

		while (DisposableSingleton<EntityFactory>.instance.heroes.Count < 1) //just in case..
		{
			yield return null;
		}

		SkillDM skillDM = ClientDataModel.current.skillsDM.TryGetValue(reviveDM.skillId);
		
		if (skillDM != null)
		{
			// The skill object is named with the skill id and the remaining revive count and
			// parented to the manager; the first hero is set as caster so the skill acts for the
			// player, and time resumes just before Execute.
			var skillobj = new GameObject(string.Format("{0}_{1}", skillDM.id, reviveQueue.Count));
			this.transform.MakeChild(skillobj.transform, -1);
			Skill skill = DisposableSingleton<SkillFactory>.instance.AttachSkill(skillobj, skillDM);
			var hero = DisposableSingleton<EntityFactory>.instance.heroes.FirstOrDefault();
			skill.casterTeam = Entity.TEAM.PLAYER;
			skill.interacterEntity = hero;
			skill.interacterDM = hero.championInstance.championDM;
			MiniGameRealTime.instance.ResumeTime();
			skill.Execute();
		}
		else 
		{
			MiniGameRealTime.instance.ResumeTime();
		}

		ruleBook.OnRevive();
	}

	/// <summary>
	/// Skips the decrement when the enemy was destroyed or died during the wait.
	/// </summary>
	private IEnumerator DisableFrozenState(CharacterEntity enemy, float delay)
	{
		yield return StartCoroutine(MiniGameRealTime.instance.Wait(delay));

		if (enemy != null && enemy.deadFlag == false)
		{
			enemy.frozenCounter--;
		}
	}
	
	/// <summary>
	/// Same rule as DisableFrozenState, for the silence counter.
	/// </summary>
	private IEnumerator DisableSilenceState(CharacterEntity enemy, float delay)
	{
		yield return StartCoroutine(MiniGameRealTime.instance.Wait(delay));

		if (enemy != null && enemy.deadFlag == false)
		{
			enemy.silenceCounter--;
		}
	}

	/// <summary>
	/// Aborts the mission after a server error: stops every coroutine on this manager, marks the
	/// mission finished so GameFinishedCoroutine skips its body, restores time and popup flags, and
	/// shows a popup whose action leaves the battle. The two out-of-event errors return to planet
	/// selection; any other error clears scene history, goes online, empties the request queue and
	/// popups and returns to the splash scene.
	/// </summary>
	public void GameFinished(ErrorCode error)
	{
		StopAllCoroutines();
		
		DisposableSingleton<MissionController>.instance.missionFinished = true;

		MiniGameRealTime.instance.ResetTimeSettings();
		UserProfile userProfile = Singleton<UserProfileManager>.instance.userProfile;
		userProfile.enableStatsCache = true;
		userProfile.CacheHeroStats(false);
		Singleton<AchievementUtils>.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NORMAL;
		Singleton<LevelUpUtils>.instance.showLevelUpPopup = true;
		UICamera.StopBlockingInput();

		// This is the default action if there is no server error
		Action action = () =>
		{
			SceneTransitionManager.PopToScene(SceneRegistry.PlanetSelectionScene);
		};
		
		if (error == ErrorCode.OutOfEventUseItem)
		{
			PopupManager.ShowPopup(
				PopupDataModel.Ok(
					Singleton<AppLocalization>.instance.Get("EC_Event_Ended"),
					Singleton<AppLocalization>.instance.Get("EventError_UseItem"),
					action,
					SceneRegistry.GenericPopUpScene
				)
			);
		}
		else if (error == ErrorCode.OutOfEventChallengeComplete)
		{
			PopupManager.ShowPopup(
				PopupDataModel.Ok(
					Singleton<AppLocalization>.instance.Get("EC_Event_Ended"),
					Singleton<AppLocalization>.instance.Get("EventError_ChallengeComplete"),
					action,
					SceneRegistry.GenericPopUpScene
				)
			);
		}
		else
		{	// It's a kind of generic error. Return to SplashScene.
			
			action = () =>
			{
				SceneTransitionManager.ClearHistory();
				Singleton<InitializationManager>.instance.GoOnline();
				Singleton<SessionManager>.instance.ClearRequestQueue();
				PopupManager.ClearAllPopUps();
				SceneTransitionManager.PopToScene(SceneRegistry.SplashScene);
			};
			
			// Unless verbose errors are enabled the player sees the generic out-of-sync popup
			// instead of the error code.
			if (!AppConfig.verboseErrors)
			{
				PopupManager.ShowPopup(PopupDataModel.OutOfSync(action));
			}
			else
			{
				PopupManager.ShowPopup(
					PopupDataModel.One("Network Error", "Debug Code: " + error, "OK", action,
					                   SceneRegistry.GenericPopUpScene));
			}
		}
	}

	/// <summary>
	/// Result of GetMissionScore; only stars is used by the ending flow.
	/// </summary>
	private struct MissionScore
	{
		public int stars;
		public float score;
	}

	/// <summary>
	/// Escape missions score the defense points left: 20 points with 3 lives taken scores 17, which
	/// beats two- and three-star thresholds of 10 and 15 for 3 stars. Other mission types keep a
	/// score of 0. A non-win forces 0 stars and score 0, while a win after the tutorial also
	/// reports the last wave.
	/// </summary>
	private MissionScore GetMissionScore(MissionResult mResult)
	{
		int stars = 1;
		float score = 0;

		if (missionDM.missionType == MissionType.ESCAPE)
		{
			score = (missionDM.defensePoints - ((EscapeRuleBook)ruleBook).livesTaken);
		}

		if (score > missionDM.twoStarsRatingCondition)
		{
			stars++;
		}
		if (score > missionDM.threeStarsRatingCondition)
		{
			stars++;
		}

		reportGatherer.UpdateTowerSlotsStatus();

		if (mResult != MissionResult.WIN)
		{
			stars = 0;
			score = 0;
		}
		else if (TutorialState.IsDone)
		{
			ReportWavePassed(DisposableSingleton<MissionController>.instance.wavesSpawned);
		}

		return new MissionScore() { stars = stars, score = score };
	}

	private IEnumerator GameFinishedCoroutine(MissionResult mResult)
	{
		Log.Info("[SWTD-6365] MiniGameManager.GameFinishedCoroutine +");
		
		// The missionFinished flag makes the whole ending run at most once, including after an
		// error abort.
		if (DisposableSingleton<MissionController>.instance.missionFinished == false)
		{
			Log.Info("[SWTD-6365] MiniGameManager.GameFinishedCoroutine start... result: " + mResult.ToString());
			DisposableSingleton<MissionController>.instance.missionFinished = true;
			TexturePackerParserAdaptor.ClearCache();

			UserProfile userProfile = Singleton<UserProfileManager>.instance.userProfile;
			userProfile.enableStatsCache = true;

			Singleton<LevelUpUtils>.instance.showLevelUpPopup = false;

			// Wait for pending status requests
			Log.Info("[SWTD-6365] MiniGameManager.GameFinishedCoroutine...waiting for pending poups.");
			// Waits for open popups, such as a revive offer, to close before the result popup is
			// built.
			while (PopupManager.PopupCount > 0)
			{
				yield return 0;
			}
			Log.Info("[SWTD-6365] MiniGameManager.GameFinishedCoroutine...status ok: no pending poups:");

			var modelPopup = new MiniGameEndingPopUpController.Model();
			modelPopup.title = Singleton<AppLocalization>.instance.Get(mResult == MissionResult.WIN ? "WinLose_Win" : "WinLose_Lose");
			modelPopup.missionResult = mResult;
			modelPopup.missionType = IsPlayingEventOfType(SWTDEventType.CHALLENGE) ? MiniGameEndingPopUpController.MissionType.CHALLENGE
				: IsPlayingEventOfType(SWTDEventType.ARENA) ? MiniGameEndingPopUpController.MissionType.ARENA : MiniGameEndingPopUpController.MissionType.NORMAL;
			// An event's battle goes back to its board (a lost arena's to its help first).
			Action goToNextScene = IsPlayingEventOfType(SWTDEventType.ARENA) ? () => GoToNextArenaScene(mResult)
				: IsPlayingEventOfType(SWTDEventType.CHALLENGE) ? SWTDEventManager.instance.ReturnToBoard : (Action)GoToNextScene;
			modelPopup.difficulty = this.model.difficulty;
			modelPopup.oldRank = userProfile.playerRank;
			modelPopup.oldRankXp = userProfile.basicUserData.playerRankPoints;
			modelPopup.oldHeroes = new List<ChampionInstance>(this.selectedDeck.Values);
			modelPopup.firstWinMultiplier = 1;
			modelPopup.forceSide = missionDM.forceSide;
			modelPopup.heroMult = 0;
			modelPopup.towerMult = 0;
			modelPopup.lastMission = missionDM;
			modelPopup.relicAction = () => { SceneTransitionManager.PushToScene(SceneRegistry.InventoryScene); };
			
			MissionInfoDM missionInfo = ClientDataModel.current.missionsInfoDM.TryGetValue(missionDM.id);
			MissionInfoObjectDM missionInfoObject = null;
			
			if (missionInfo != null)
			{
				missionInfoObject = missionInfo.info.FirstOrDefault(r => r.difficulty == model.difficulty);
			}

			reportGatherer.softCurrencyAmount = 0;
			// Win rewards are only known after the tutorial and when mission info exists for this
			// difficulty. The reward set and, if this difficulty was not completed before, the
			// first-clear set are grouped, their free relics noted and their soft currency summed
			// into the report.
			if (mResult == MissionResult.WIN)
			{
				if (TutorialState.IsDone && missionInfoObject != null)
				{
					modelPopup.rewardSetId = missionInfoObject.rewardSetId;
					
					RewardSetDM rewardSet = ClientDataModel.current.missionRewardSetsDM.TryGetValue(modelPopup.rewardSetId);
					
					if (rewardSet != null)
					{
						reportGatherer.missionRewards = RewardUtils.GroupRewardAmounts(rewardSet.rewardItems, false);
						reportGatherer.AddFreeRelics(rewardSet.rewardItems);
						var softCurrencyAmount = reportGatherer.missionRewards.TryGetValue(KnownCurrency.softCurrency.ToString());
						reportGatherer.softCurrencyAmount += softCurrencyAmount;
					}

					if (MissionUtils.IsMissionDifficultyCompleted(this.missionDM, this.model.difficulty) == false)
					{
						modelPopup.firstClearRewardSetId = missionInfoObject.firstTimeClear_RewardSetId;

						rewardSet = ClientDataModel.current.missionRewardSetsDM.TryGetValue(modelPopup.firstClearRewardSetId);
						
						if (rewardSet != null) {
							reportGatherer.firstClearRewards = RewardUtils.GroupRewardAmounts(rewardSet.rewardItems, false);

							reportGatherer.AddFreeRelics(rewardSet.rewardItems);
							var softCurrencyAmount = reportGatherer.firstClearRewards.TryGetValue(KnownCurrency.softCurrency.ToString());
							reportGatherer.softCurrencyAmount += softCurrencyAmount;
						}
					}
				}
				modelPopup.rightAction = goToNextScene;
			}
			else
			{
				// A loss puts leaving on the left button and the model's retry action on the
				// right, showing the energy cost when mission info exists.
				modelPopup.leftAction = goToNextScene;
				modelPopup.rightAction = this.model.retryAction;
				if (missionInfoObject != null)
				{
					modelPopup.energyCost = missionInfoObject.energyCost;
				}
			}
			
			// heroMult and towerMult end up as the total enemy kills by heroes and by towers;
			// spawn kills are not included.
			foreach (HeroKills hkills in this.heroKills.Values)
			{
				if (hkills.enemies != null)
				{
					foreach (int hcount in hkills.enemies.Values)
					{
						modelPopup.heroMult += hcount;
					}
				}
			}
			
			foreach (TowerKills tkills in this.towerKills.Values)
			{
				if (tkills.enemies != null)
				{
					foreach (int hcount in tkills.enemies.Values)
					{
						modelPopup.towerMult += hcount;
					}
				}
			}
			
			var missionScore = GetMissionScore(mResult);
			modelPopup.stars = missionScore.stars;
		
			// Wait for pending status requests
			Log.Info("[SWTD-6365] MiniGameManager.GameFinishedCoroutine...waiting for pending poups again .");
			// Waits again, since popups may have opened while the result was being assembled.
			while (PopupManager.PopupCount > 0)
			{
				yield return 0;
			}
			Log.Info("[SWTD-6365] MiniGameManager.GameFinishedCoroutine...no poups, again:");

			UICamera.StartBlockingInput();

			// A retreat shows no result popup or music; it leaves through goToNextScene further
			// below.
			if (mResult != MissionResult.RETREAT)
			{
				PopupManager.ShowPopup(modelPopup);
				PlayWinLoseBgm(mResult == MissionResult.WIN);
			}

			UICamera.StopBlockingInput();

			int oldPlayerRank = 0;
			// Server reporting runs only outside the editor and after the tutorial.
			if (model.startedFromEditor == false && TutorialState.IsDone)
			{
				int oldLocalScore = 0;
				// How you did with Facebook friends
				if (userProfile.IsLoggedWithFacebook)
				{
					// The old score and friends rank come only from a win with an existing
					// progress entry; without one, the old rank is one past the current friends
					// list.
					if(mResult == MissionResult.WIN && userProfile.missions != null)
					{
						MissionProgress missionProgress;
						if (userProfile.missions.TryGetValue(this.missionDM.id, out missionProgress))
						{
							oldLocalScore = missionProgress.score;
							
							// Save first time to cache
							LeaderBoards.FriendsMissions.AddUserToLeaderBoard(
								LeaderBoards.LeaderboardType.Friends,
								this.worldDM.id,
								this.missionDM.id,
								userProfile.basicUserData._id.ToString(),
								userProfile.basicUserData.name,
								missionProgress.score);
							
							LeaderBoards.FriendsMissions.AddUserToLeaderBoard(
								LeaderBoards.LeaderboardType.TopUsers,
								this.worldDM.id,
								this.missionDM.id,
								userProfile.basicUserData._id.ToString(),
								userProfile.basicUserData.name,
								missionProgress.score);
							
							MissionLeaderboard leaderboard = LeaderBoards.FriendsMissions.GetMissionLeaderBoard(
								this.worldDM.id,
								this.missionDM.id,
								LeaderBoards.LeaderboardType.Friends);
							
							leaderboard.SortAscending();
							
							modelPopup.oldLeaderboardRank = leaderboard.scores.Where(s => s.userId == userProfile.basicUserData._id.ToString()).Select(s => s.rankPosition).FirstOrDefault();
						}
						else
						{ 
							//No old badge
							MissionLeaderboard leaderboard = LeaderBoards.FriendsMissions.GetMissionLeaderBoard(
								this.worldDM.id,
								this.missionDM.id,
								LeaderBoards.LeaderboardType.Friends);

							if (leaderboard != null && leaderboard.scores != null)
							{
								modelPopup.oldLeaderboardRank = leaderboard.scores.Length + 1;
							}
						}
					}
				}
			
				// Get data samples for reporting

				// wallet soft currency amount
				reportGatherer.remCredits = DisposableSingleton<Wallet>.instance.coins;
				// is first time clear?
				reportGatherer.isFirstTimeClear = !MissionUtils.IsMissionComplete(missionDM.id);
				// quest enemies killed
				reportGatherer.CalculateTowerKill(towerKills);
				reportGatherer.CalculateHeroKill(heroKills);
				// last wave
				reportGatherer.lastWave = DisposableSingleton<MissionController>.instance.wavesSpawned;
				//time spent
				reportGatherer.timeSpent = MiniGameRealTime.instance.time - startTime;
				// enemies that escaped
				reportGatherer.escapedMonsterAmount = ReportingUtils.EnemiesEscaped(ruleBook);
				// game over status passed
				reportGatherer.mResult = mResult;
				// remaining defensive points
				reportGatherer.remDefPoints = ReportingUtils.DefensivePointsRemaing(ruleBook);
				// calculates how many towers were purchased, sold or upgraded
				reportGatherer.CalculateTowerSlots(DisposableSingleton<MissionController>.instance.map.buildableSpots);

				oldPlayerRank = userProfile.basicUserData.playerRankPoints;

				// begin post request
				Dictionary<string, Achievement> oldGlobalAchievements = Singleton<UserProfileManager>.instance.userProfile.achievements;

				// The request is sent only outside the editor and after the tutorial.
				// isMissionEndRequestCompleted is set at the end either way.
				// An event's battle reports its end as the event's.
				AsyncResult<MissionCompletePayload> result = new AsyncResult<MissionCompletePayload> { isDone = true };
				// Challenges and arena battles post through their own rule book calls and keep
				// result pre-completed, so the shared wait below returns at once for them; regular
				// missions post EndMission and wait there.
				if (IsPlayingEventOfType(SWTDEventType.CHALLENGE))
					yield return StartCoroutine(ruleBook.EndEventChallenge(_currentEventId, model.challengeDm.id, mResult, heroKills, towerKills, seenEnemies, towerPlacements, towerSales,
						spawnedEnemies, specialWaveManager.wasSpecialWaveCreated && !specialWaveManager.didSpecialWaveEscaped).WaitForCompletition());
				else if (IsPlayingEventOfType(SWTDEventType.ARENA))
					yield return StartCoroutine(ruleBook.EndEventArena(new ArenaCompleteRequest()).WaitForCompletition());
				else
					result = ruleBook.EndMission(
					DisposableSingleton<MissionController>.instance.missionDM.id,
					mResult,
					this.heroKills,
					this.towerKills,
					this.seenEnemies,
					this.towerPlacements,
					this.towerSales,
					this.spawnedEnemies,
					this.soldTowerSpotIds,
					this.upgradedTowerSpots,
					this.coinsForEarlyWaves);

				Log.Info("[SWTD-6365] MiniGameManager.GameFinishedCoroutine...endMissionResult +" );
				yield return StartCoroutine(result.WaitForCompletition());
				Log.Info("[SWTD-6365] MiniGameManager.GameFinishedCoroutine...endMissionResult -" );
				
				// Reload user profile, if value is null, do not process more request and continue. 
				userProfile = Singleton<UserProfileManager>.instance.userProfile;

				// The payload fields, report score and leaderboard update are used only when the
				// request produced a value.
				if (result.value != null)
				{
					modelPopup.heroPoints = result.value.heroPoints;
					modelPopup.towerPoints = result.value.towerPoints;
					modelPopup.extraMult1 = result.value.multi1;
					modelPopup.extraMult2 = result.value.multi2;
					modelPopup.firstWinMultiplier = result.value.firstWinMultiplier;
					modelPopup.rouletteRewards = result.value.rouletteRewards;

					// A zero first-win multiplier is replaced with 1 before it reaches the popup.
					if (modelPopup.firstWinMultiplier == 0)
					{
						Log.Warning("firstWin multiplier is zero? reset value to 1");
						modelPopup.firstWinMultiplier = 1f;
					}

					// The client recomputes the total from hero points, tower points and both
					// multipliers and only logs a mismatch; the recomputed value is what the
					// report and the leaderboard use.
					int estimatedScore = EstimateTotalPoints(result.value);

					if (estimatedScore != result.value.totalPoints)
					{
						Log.Warning("ERROR: Client and server total points don't match -> {0}, {1}", estimatedScore, result.value.totalPoints);
					}

					// logging data samples for reporting
					reportGatherer.score = estimatedScore;
					// How the player fared against FB friends
					{
						reportGatherer.rouletteRewards = RewardUtils.GroupRewardAmounts(result.value.rouletteRewards, false);
						reportGatherer.AddFreeRelics(result.value.rouletteRewards);
						var softCurrencyAmount = reportGatherer.rouletteRewards.TryGetValue(KnownCurrency.softCurrency.ToString());
						reportGatherer.softCurrencyAmount += softCurrencyAmount;
						
						// The leaderboard is updated only for a Facebook-logged win whose score
						// beats the one stored before the mission.
						if (userProfile.IsLoggedWithFacebook && mResult == MissionResult.WIN && estimatedScore > oldLocalScore)
						{
							LeaderBoards.FriendsMissions.AddUserToLeaderBoard(
								LeaderBoards.LeaderboardType.Friends,
								this.worldDM.id,
								this.missionDM.id,
								userProfile.basicUserData._id.ToString(),
								userProfile.basicUserData.name,
								estimatedScore);
							
							LeaderBoards.FriendsMissions.AddUserToLeaderBoard(
								LeaderBoards.LeaderboardType.TopUsers,
								this.worldDM.id,
								this.missionDM.id,
								userProfile.basicUserData._id.ToString(),
								userProfile.basicUserData.name,
								estimatedScore);
							
							MissionLeaderboard leaderboard = LeaderBoards.FriendsMissions.GetMissionLeaderBoard(
								this.worldDM.id,
								this.missionDM.id,
								LeaderBoards.LeaderboardType.Friends);
							
							leaderboard.SortAscending();
							
							modelPopup.newLeaderboardRank = leaderboard.scores.Where(s => s.userId == userProfile.basicUserData._id.ToString()).Select(s => s.rankPosition).FirstOrDefault();
						}
					}
				}
				reportGatherer.CalculateDeltaAchievements(oldGlobalAchievements, userProfile.achievements);
			}
			else
			{
				// In the editor the completion flag is set right away; during the tutorial it is
				// set only at the end below.
				if (model.startedFromEditor)
				{
					isMissionEndRequestCompleted = true;
				}
			}

			//==========================================================================================
			// Popup and communication with server has ended, now take measures and prepare where we goes
			//==========================================================================================
			userProfile.CacheHeroStats(false);

			// These popup flags undo the values set at the start of the ending, now that the
			// server exchange is over.
			Singleton<AchievementUtils>.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.MINIGAME;
			Singleton<LevelUpUtils>.instance.showLevelUpPopup = true;

			// HeroSelection scene information
			reportGatherer.starRanking = missionScore.stars;
			// XP gain compares the deck list taken before the mission with the profile's current
			// deck.
			reportGatherer.CalculateXpGain(modelPopup.oldHeroes, userProfile.currentDeck(missionDM.forceSide));
			// Outside the request branch oldPlayerRank stays 0, so the whole current rank point
			// total is reported as gained.
			reportGatherer.playerRankXP = userProfile.basicUserData.playerRankPoints - oldPlayerRank;

			// level up counter
			foreach (var oldHero in modelPopup.oldHeroes)
			{
				ChampionInstance tHero;
				// A hero counts as levelled up when the same id in the current deck has a higher
				// level than before the mission.
				if (userProfile.currentDeck(missionDM.forceSide).TryGetValue(oldHero.id, out tHero))
				{
					if (tHero.level > oldHero.level)
					{
						Reporting.HeroLevelUpEvent(oldHero, tHero, missionDM, this.model.missionUid);
					}
				}
			}

			if (TutorialState.IsDone)
			{
				// The last wave is reported with the loss flag, then the mission end event with
				// the filled report.
				ReportWavePassed(DisposableSingleton<MissionController>.instance.wavesSpawned, mResult == MissionResult.LOSE);
				Reporting.MissionEndEvent(reportGatherer);
			}

			// A retreat skips the result popup, so navigation happens directly here with input
			// unblocked.
			if (mResult == MissionResult.RETREAT)
			{
				Singleton<AchievementUtils>.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NORMAL;
				UICamera.StopBlockingInput();
				goToNextScene();
			}

			// Set on every path through the ending body, after reporting and navigation.
			isMissionEndRequestCompleted = true;
		}

		Log.Info("[SWTD-6365] MiniGameManager.GameFinishedCoroutine -");
	}

	/// <summary>
	/// During the tutorial the next scene is always the tutorial world's stage selection, pushed
	/// rather than popped, and the tutorial step advances. Afterwards a recently unlocked planet
	/// returns to planet selection; otherwise the player goes back to this world's stage selection.
	/// </summary>
	private void GoToNextScene()
	{
		// If the Tutorial hasn't finished, Stage Selection should always be the first scene.
		if (!TutorialState.IsDone)
		{
			if (TutorialState.currentStep == TutorialState.Step.MissionA_RewardScreen)
			{
				// Tutorial world completed. Reset current deck and clean Hax created dummy object.
				TutorialHardcodeManager.CleanUserProfile();
			}

			SceneTransitionManager.PushToScene(
					SceneRegistry.StageSelectionScene,
					new StageSelectionController.Model()
					{
							worldDM = ClientDataModel.current.worldsDM[TutorialHardcodeManager.tutorialWorldId]
					},
					false
			);

			TutorialState.Advance();
		}
		else if (Singleton<UserProfileManager>.instance.IsPlanetRecentlyUnlocked())
		{
			SceneTransitionManager.PopToScene(SceneRegistry.PlanetSelectionScene);
		}
		else
		{
			SceneTransitionManager.PopToScene(
				SceneRegistry.StageSelectionScene,
				new StageSelectionController.Model()
				{
					worldDM = worldDM,
					fromMinigame = true
				}
			);
		}
	}

	/// <summary>
	/// An arena loss shows the post-battle help scene; any other result returns to the event board.
	/// </summary>
	private void GoToNextArenaScene(MissionResult mResult)
	{
		if (mResult == MissionResult.LOSE)
		{
			SceneTransitionManager.PushToScene(SceneRegistry.ArenaPostBattleHelpScene);
		}
		else
		{
			SWTDEventManager.instance.ReturnToBoard();
		}
	}

	// This returns the calculated EP estimation. Only for display purposes in the Mini-Game
	public int GetTotalEventPointsArena()
	{
		// Uses the live kill tables and the boost cached in ConfigMinigame.
		return GetEstimatedTotalEventPoints(regularKills, frenzyKills, arenaDidStopSpecialWave, cachedEpBoostMultiplier);
	}

	/// <summary>
	/// Frenzy kills are weighted by the frenzy multiplier and regular kills by 1, a stopped special
	/// wave adds a fixed value, and the sum is multiplied by the boost and rounded up. Example: 24
	/// frenzy points plus 10 regular with a 1.5 boost gives 51.
	/// </summary>
	private int GetEstimatedTotalEventPoints(
		Dictionary<string, Dictionary<string, Dictionary<ArenaEnemyTimerType, int>>> regularKills,
		Dictionary<string, Dictionary<string, Dictionary<ArenaEnemyTimerType, int>>> frenzyKills,
		bool didStopSpecialWave,
		float epBoosMultiplier)
	{
		float eventPointsEarned = 0;
		Bracket currentBracket = EventArenaMissionController.instance.currentBracket;

		float frenzyMultiplier = ClientDataModel.current.arenaControlVarsDM.frenzyMultiplierPerKill;

		if (frenzyKills != null && frenzyKills.Count > 0)
		{
			eventPointsEarned += GetEpGainedForEnemyKills(currentBracket, frenzyKills, frenzyMultiplier);
		}

		if (regularKills != null && regularKills.Count > 0)
		{
			eventPointsEarned += GetEpGainedForEnemyKills(currentBracket, regularKills, 1f);
		}

		if (didStopSpecialWave)
		{
			eventPointsEarned += ClientDataModel.current.arenaControlVarsDM.specialWaveEPValue;
		}

		return Mathf.Ceil(eventPointsEarned * epBoosMultiplier).CeilToInt();
	}

	/// <summary>
	/// Special-wave entries are skipped with a warning. Each wave's enemy level comes from its
	/// arena wave config, and timed kills use the enemy's timed multiplier when one is defined.
	/// Rounding happens at each step: 2.3 points with timed multiplier 1.5 round up to 4, times
	/// frenzy 2 gives 8, times 3 kills gives 24.
	/// </summary>
	private int GetEpGainedForEnemyKills(
		Bracket currentBracket,
		Dictionary<string, Dictionary<string, Dictionary<ArenaEnemyTimerType, int>>> enemyKills,
		float multiplier)
	{
		float eventPointsEarned = 0;

		foreach (string waveId in enemyKills.Keys)
		{
			Dictionary<string, Dictionary<ArenaEnemyTimerType, int>> subwaveKills = enemyKills[waveId];

			if (waveId == model.specialWaveId)
			{
				Log.Warning("You don't have to add special wave enemy kills. WaveId: {0}", waveId);
				continue;
			}
			
			int enemyLevel = ClientDataModel.current.arenaWaveConfigsDM[waveId].enemyLevel;

			foreach (string enemyId in subwaveKills.Keys)
			{
				Dictionary<ArenaEnemyTimerType, int> enemyEventPointsEarned = subwaveKills[enemyId];
				float enemyPoints = GetEpPointsForEnemyByLevel(enemyId, enemyLevel);

				foreach (ArenaEnemyTimerType arenaTimerType in enemyEventPointsEarned.Keys)
				{
					float enemyTimerTypeMultiplier = 1f;

					if (arenaTimerType == ArenaEnemyTimerType.WITH_TIMER && ClientDataModel.current.arenaEnemyEventPointsDM.ContainsKey(enemyId))
					{
						enemyTimerTypeMultiplier = ClientDataModel.current.arenaEnemyEventPointsDM[enemyId].timedMultiplier;
					}

					eventPointsEarned += (Mathf.Ceil(Mathf.Ceil(enemyPoints * enemyTimerTypeMultiplier) * multiplier) * enemyEventPointsEarned[arenaTimerType]);
				}
			}
		}
		return Mathf.Ceil(eventPointsEarned).CeilToInt();
	}

	/// <summary>
	/// Enemies without event-point data are worth 0; others take a value on the shared curve
	/// between their min and max EP, by their level out of the configured max level.
	/// </summary>
	private float GetEpPointsForEnemyByLevel(string enemyId, int enemyLevel)
	{
		Dictionary<string, ArenaEnemyEventPointsDM> data = ClientDataModel.current.arenaEnemyEventPointsDM;
		ArenaEnemyEventPointsDM enemyDataDM = data.TryGetValue(enemyId);

		if (enemyDataDM == null)
		{
			return 0;
		}

		int maxPoints = enemyDataDM.maxEP;
		int minPoints = enemyDataDM.minEP;
		float modifier = ClientDataModel.current.arenaControlVarsDM.enemiesEventPointsCurveMod;
		int maxLevel = ClientDataModel.current.arenaControlVarsDM.enemiesMaxLevel;

		return UserProfile.CalculateCurveValueFloat(minPoints, maxPoints, maxLevel, enemyLevel, modifier);
	}

	/// <summary>
	/// Example: 100 hero plus 50 tower points is 150; times 1.2 gives 180, times 1.5 gives 270,
	/// each step rounded up.
	/// </summary>
	private int EstimateTotalPoints(MissionCompletePayload resp)
	{
		int totalPoints = (resp.heroPoints + resp.towerPoints);
		totalPoints = Mathf.CeilToInt(totalPoints * resp.multi1);
		totalPoints = Mathf.CeilToInt(totalPoints * resp.multi2);
		return totalPoints;
	}
	
	/// <summary>
	/// Force sides other than light or dark leave the clip null, so no music is played.
	/// </summary>
	private void PlayWinLoseBgm(bool playerWon)
	{
		AudioClip clip = null;
		switch (model.missionDefinition.missionDm.forceSide)
		{
		case ForceSide.LIGHT_SIDE:
			clip = playerWon ? winBgmLightSide : loseBgmLightSide;
			break;
		case ForceSide.DARK_SIDE:
			clip = playerWon ? winBgmDarkSide : loseBgmDarkSide;
			break;
		default:
			break;
		}

		if (clip != null)
		{
			AudioManager audioManager = Singleton<AudioManager>.instance;
			audioManager.PlayMusic(clip);
		}
	}
	
	/// <summary>
	/// The terrain tap handler arrives later through the load callback. The wave counter starts at
	/// 0 of the total number of waves, and challenges show their information animation.
	/// </summary>
	private void ConfigureWaveStringAndTerrainTapAsset()
	{
		Singleton<AssetFactory>.instance.LoadAsset(new AssetFactory.AssetFactoryParams()
		{
			assetName = worldDM.terrainTapAssetName,
			bundleId = worldDM.terrainTapBundle,
			parent = DisposableSingleton<MissionController>.instance.particlesContainer,
			usePrefabTransform = true,
			timeForSelfDestruct = -1
		},
		(p) => { terrainTapHandler = p.Prefab.GetComponent<TerrainTapHandler>(); });

		DisposableSingleton<UIManager>.instance.ChangeWaveString(0,
		                                                         DisposableSingleton<MissionController>.instance.waves
		                                                         .Count);

		if (IsPlayingEventOfType(SWTDEventType.CHALLENGE))
		{
			// Show challenge information
			DisposableSingleton<UIManager>.instance.ShowEventChallengeAnim(model.challengeDm);
		}
	}

	/// <summary>
	/// The first wave is the one with the strictly smallest delay and the last the one with the
	/// strictly largest, earlier waves winning ties. Example: delays 30, 0, 90 make the second wave
	/// first and the third last. A wave with delay 0 can never become last, since longestDelay
	/// starts at 0.
	/// </summary>
	private void StartMinigame()
	{
		Wave firstWave = null;
		Wave lastWave = null;
		float shortestDelay = float.PositiveInfinity;
		float longestDelay = 0;
		
		// find first wave and last wave by time delay
		foreach (Wave wave in DisposableSingleton<MissionController>.instance.waves)
		{
			if (wave.waveDM.delay < shortestDelay)
			{
				shortestDelay = wave.waveDM.delay;
				firstWave = wave; // first wave
			}
			
			if (wave.waveDM.delay > longestDelay)
			{
				longestDelay = wave.waveDM.delay;
				lastWave = wave; // last wave
			}
		}

		// determine is it first, last or any other wave 
		foreach (Wave wave in DisposableSingleton<MissionController>.instance.waves)
		{
			// The first-wave check comes first, so a wave that is both first and last shows the
			// first-wave marker.
			if (wave == firstWave)
			{
				StartCoroutine(WaveMarkerDisplay.ShowFirstWaveMarker(wave));
			}
			else if (wave == lastWave)
			{
				StartCoroutine(WaveMarkerDisplay.ShowWaveMarker(wave, true));
			}
			else
			{
				StartCoroutine(WaveMarkerDisplay.ShowWaveMarker(wave, false));
			}
		}

		ruleBook.OnMissionStart();
	}

	/// <summary>
	/// Only the first arena wave is triggered here; the handler added below announces each
	/// following wave when onWaveFinished fires.
	/// </summary>
	private void StartArenaMiniGame()
	{
		Wave firstWave = DisposableSingleton<MissionController>.instance.waves[0];

		StartCoroutine(WaveMarkerDisplay.TriggerFirstArenaWave(firstWave));

		ruleBook.OnMissionStart();

		onWaveFinished += HandleonWaveFinished;
	}

	/// <summary>
	/// Uses the spawned-wave count as the index of the wave to announce: with 2 waves spawned,
	/// waves[2], the third wave, is triggered.
	/// </summary>
	private void HandleonWaveFinished(Wave waveFinished, int waveNumber)
	{
		List<Wave> waves = DisposableSingleton<MissionController>.instance.waves;
		Wave nextWave = waves[waveNumber];
		bool isLastWave = waveNumber == waves.Count;

		StartCoroutine(WaveMarkerDisplay.TriggerNormalWave(nextWave, isLastWave));
	}

	/// <summary>
	/// Maps the champion definition id to the deck instance id by scanning the deck, the first
	/// match winning. Kills by champions outside the deck or without a heroKills entry are dropped,
	/// with an error logged only after the tutorial.
	/// </summary>
	public void AddHeroKill(string championDMId, string enemyId, bool isSpawn)
	{
		// champDMId
		string deckChampionID = string.Empty;

		foreach (ChampionInstance champ in selectedDeck.Values)
		{
			if (champ.championId == championDMId)
			{
				deckChampionID = champ.id;
				break;
			}	
		}
		
		if (!string.IsNullOrEmpty(deckChampionID) && heroKills.ContainsKey(deckChampionID))
		{
			AddKill(heroKills[deckChampionID], enemyId, isSpawn);
		}
		else if (TutorialState.IsDone)
		{
			Log.Error("Unable to add hero kill for championDMId: {0}, enemyId: {1}, isSpawn: {2}", championDMId, enemyId,  isSpawn);
		}
	}

	/// <summary>
	/// Kills for a class without an entry are dropped, with an error logged only after the
	/// tutorial.
	/// </summary>
	public void AddTowerKill(TowerClass towerClass, string enemyId, bool isSpawn)
	{
		if (towerKills.ContainsKey(towerClass))
		{
			AddKill(towerKills[towerClass], enemyId, isSpawn);
		}
		else if (TutorialState.IsDone)
		{
			Log.Error("Unable to add tower kill for towerclass: {0}, enemyId: {1}, isSpawn: {2}", towerClass.ToString(),  enemyId,  isSpawn);
		}
	}

	/// <summary>
	/// Spawn kills and enemy kills go to separate tables; only the enemy tables feed heroMult and
	/// towerMult.
	/// </summary>
	private void AddKill(KillSummary killSummary, string enemyId, bool isSpawn)
	{
		if (isSpawn)
		{
			killSummary.AddSpawn(enemyId);
		}
		else
		{
			killSummary.AddEnemy(enemyId);
		}
	}

	//////////////////////
	// Reporting Methods
	//////////////////////
	public void ReportWavePassed(int waveNum, bool lost = false) 
	{
		// Updating last state of Towers, because it could be upgraded, sell, or whatever
		// after it was used for the first time.
		reportGatherer.UpdateTowerSlotsStatus();

		// Sends one wave report depending on the mode: challenge, arena or regular mission.
		if (IsPlayingEventOfType(SWTDEventType.CHALLENGE))
		{
			Reporting.EventWavePassed(missionDM, model.missionUid, waveNum, ruleBook, DisposableSingleton<Wallet>.instance.coins,
			                          reportGatherer.towerUsedStatus, DisposableSingleton<UIManager>.instance.ffwdClicked);
		}
		else if (IsPlayingEventOfType(SWTDEventType.ARENA))
		{
			int frenzyActivationsCount = GetFrenzyActivationsCounterByWave(waveNum);
			int upgradeChampionsActivationCounter = GetUpgradeChampionsActivationsCounterByWave(waveNum);
			// watchedAd is false only when the result is a win or time-up, and true for every
			// other result.
			bool watchedAd = (reportGatherer.mResult == MissionResult.WIN || reportGatherer.mResult == MissionResult.TIMES_UP) ? false : true;

			// The tower and hero kill totals are cumulative for the whole mission.
			int totalEnemiesKilled = reportGatherer.CalculateTowerKill(towerKills) + reportGatherer.CalculateHeroKill(heroKills);

			if (enemiesKilledCountPerWave.Count == 0)
			{
				enemiesKilledCountPerWave.Add(totalEnemiesKilled);
			}
			else
			{
				// Subtracting all earlier per-wave entries turns the cumulative total into this
				// wave's kills: a total of 30 after waves of 10 and 12 records 8.
				for (int i = enemiesKilledCountPerWave.Count - 1; i >= 0; i--)
				{
					totalEnemiesKilled -= enemiesKilledCountPerWave[i];
				}
				enemiesKilledCountPerWave.Add(totalEnemiesKilled);
			}

			int enemyKillAmount = totalEnemiesKilled;

			int enemiesTotalCount = totalEnemiesKilled;

			// Wave totals come from enemiesTotalCountPerWave at waveNum minus one; without that
			// data the kill count is reported as the total.
			if (waveNum > 0 && enemiesTotalCountPerWave.Count > 0)
			{
				enemiesTotalCount = enemiesTotalCountPerWave[waveNum - 1];
			}
			else
			{
				Log.Warning("No enemiesTotalCountPerWave initialization from MiniGameSceneController? Watch out if you are not debugging!");
			}
			
			Reporting.ArenaWavePassed(missionDM, model.missionUid, waveNum, watchedAd, enemyKillAmount, enemiesTotalCount, frenzyActivationsCount,
			                          DisposableSingleton<Wallet>.instance.coins, reportGatherer.heroSkillUsedPerWaveNumber, reportGatherer.towerActivationsPerWaveNumber, upgradeChampionsActivationCounter,
			                          DisposableSingleton<UIManager>.instance.ffwdClicked);
		}
		else
		{
			Reporting.MissionWavePassed(missionDM, model.missionUid, waveNum, ruleBook, DisposableSingleton<Wallet>.instance.coins,
			                            reportGatherer.towerUsedStatus, DisposableSingleton<UIManager>.instance.ffwdClicked,
			                            DisposableSingleton<UIManager>.instance.waveAutoPlayClicked, lost);
		}
		// Per-wave counters are reset after sending, so the next wave starts from zero before
		// listeners hear of the report.
		ResetWaveCounters();

		if (onWaveEndedReporting != null)
		{
			onWaveEndedReporting(waveNum);
		}
	}

	private void ResetWaveCounters()
	{
		reportGatherer.ResetHeroesSkillsUsed();
		reportGatherer.ResetTowerActivationNumber();
		reportGatherer.ResetItemsCapturePerWaveUsed();
		// Seeds the next wave's autoplay-clicked flag with the current autoplay state.
		DisposableSingleton<UIManager>.instance.waveAutoPlayClicked = HeroEntity.isAutoPlayEnabled;
	}


	/// <summary>
	/// The total is sent only with the regular EndMission request.
	/// </summary>
	public void AddCoinsForEarlyWave(int coins)
	{
		coinsForEarlyWaves += coins;
	}

	/// <summary>
	/// Returns false until ConfigMinigame has set model and missionDM. Arena needs an arena model
	/// on an arena mission type, and challenge needs a challenge model on a non-arena mission, so a
	/// mission is never both.
	/// </summary>
	public bool IsPlayingEventOfType(SWTDEventType eventType)
	{
		if (model == null || missionDM == null)
		{
			// Mostly used on error callbacks, when the request to fill the models has not endeded
			return false;
		}

		if (eventType == SWTDEventType.ARENA && model.arenaDm != null && missionDM.missionType == MissionType.ARENA)
		{
			return true;
		}
		else if (eventType == SWTDEventType.CHALLENGE && model.challengeDm != null 
		         					&& missionDM != null
		         					&& missionDM.missionType != MissionType.ARENA)
		{
			return true;
		}
		return false;
	}

	#endregion
}
