/*
 * Runs the second tutorial mission. Start waits for online initialization and subscribes to
 * subwave completion; it then destroys this object if the tutorial is done, and OnDestroy removes
 * the subscription. Step handlers advance the tutorial after four towers are built or the first
 * wave ends. They also spawn heroes from the first three deck entries at the map's hero spots,
 * each behind an escape pod animation, and start the next unspawned wave. Other handlers point
 * arrows at towers, heroes or a fixed map spot, and pause time at one step and resume it at a
 * later one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;

public class TutorialMissionBController : MonoBehaviour
{
	public GameObject escapePodReference;
	
	HeroEntity firstHero;

	IEnumerator Start()
	{
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
		// The subscription is made before the IsDone check, so a destroyed controller still relies
		// on OnDestroy to detach it.
		MissionController.instance.onSubwaveFinished += OnSubWaveFinishedHandler;
		if (TutorialState.IsDone)
		{
			Destroy(this.gameObject);
			yield break;
		}
	}
	
	void OnDestroy()
	{
		// Skips unsubscribing when no MissionController instance exists at teardown.
		if(MissionController.instance != null)
		{
			MissionController.instance.onSubwaveFinished -= OnSubWaveFinishedHandler;
		}
	}
	
	private void OnSubWaveFinishedHandler()
	{
		// Only the MissionB_FirstWave step advances here; subwaves finishing at any other step
		// leave the tutorial state unchanged.
		if(!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.MissionB_FirstWave)
		{
			TutorialState.Advance();
		}
	}
	
	public static ChampionInstance GetTutorialChampionInstance (int index)
	{
		// The index selects both the champion id and the instance id; for example, index 2 gives
		// "fake_2".
		ChampionDM championDM = ClientDataModel.current.championsDM [TutorialHardcodeManager.missionBChampionIds[index]];
		ChampionInstance championInstance = new ChampionInstance () {
			id = "fake_" + index,
			championId = championDM.id,
			championDM = championDM,
			hp = 300,
			attack = 30,
			xp = 10,
			rarityId = championDM.starting_championRarityId
		};
		championInstance.championRarityDM = ClientDataModel.current.championRaritiesDM.TryGetValue (championInstance.rarityId);
		List<string> championRarityIds = new List<string> (championInstance.championDM.championRarityIds);
		// rarityLevel is the 1-based position of rarityId in the champion's rarity list. With ids
		// [a, b, c] and rarityId b, IndexOf returns 1 and the level is 2. A rarity not in the list
		// gives -1, so the level is 0.
		int rarityLevel = championRarityIds.IndexOf (championInstance.rarityId);
		championInstance.rarityLevel = rarityLevel + 1;
		championInstance.PostProcess ();
		championInstance.SetBaseVars ();
		
		return championInstance;
	}

	private void OnBegin()
	{
		TutorialState.Advance ();
	}
	
	/// <summary>
	/// Counts every tower built after OnPrepareDefenses subscribes, of any kind; it is never reset.
	/// </summary>
	int towersBuiltCount;
	private void OnPrepareDefenses()
	{
		EntityFactory.instance.OnTowerBuilt += OnTowerBuiltHandler;
	}
	
	void OnTowerBuiltHandler (TowerEntity tower)
	{
		towersBuiltCount++;
		// The handler unsubscribes on exactly the fourth build, so Advance runs once.
		if(towersBuiltCount == 4)
		{
			EntityFactory.instance.OnTowerBuilt -= OnTowerBuiltHandler;
			TutorialState.Advance ();
		}
	}
	
	private void OnTapFirstWave()
	{
		Director.instance.LookAtPosition(new Vector2(0f, 768f));
	}
	
	/// <summary>
	/// Loads the pod prefab through a callback, polling every frame until it arrives, then places
	/// it. It then waits either for the pod's animation event or, when no listener exists, 1.5 s of
	/// game time. Only after that does it invoke cb, so whatever cb creates appears after the pod
	/// animation.
	/// </summary>
	private IEnumerator CreateEscapePod(Vector3 position, Action cb=null)
	{
		GameObject escapePodInstance = null;
		bool assetLoaded = false;
		
		AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams(){
				prefabGameObject = escapePodReference,
				timeForSelfDestruct = 3.0f
			}, delegate(PrefabProxy prefabProxy){
				escapePodInstance = prefabProxy.Prefab;
				assetLoaded = true;
		});

		while (!assetLoaded)
		{
			yield return null;
		}

		escapePodInstance.transform.position = position;
		
		AnimationEventListener listener = escapePodInstance.GetComponentInChildren<AnimationEventListener>();
		if(listener != null)
		{
			bool waitDone = false;
			// This assigns rather than adds the callback, replacing any callback the listener
			// already held.
			listener.cb = delegate(){
				waitDone = true;
			};
				
			while (!waitDone)
			{
				yield return null;
			}
		}
		else
		{
			yield return StartCoroutine(MiniGameRealTime.instance.Wait(1.5f));
		}
		
		if(cb != null)
		{
			cb();
		}
	}
	
	private void OnSpawnHero()
	{
		StartCoroutine(OnSpawnHeroCoroutine());
	}
	
	private IEnumerator OnSpawnHeroCoroutine()
	{	
		// The popup appears only after the first hero has landed and the camera has settled.
		yield return StartCoroutine(OnSpawnFirstHeroCoroutine());

		Action continueTutorialCb = delegate ()
		{
			TutorialState.Advance();
		};

		PopupManager.ShowPopup (
			PopupDataModel.One (
				AppLocalization.instance.Get ("UI_TutorialBegin_Welcome_Message_Title"),
				AppLocalization.instance.Get ("UI_MissionB_SpawnHero_Message"),
				AppLocalization.instance.Get ("UI_MissionB_SpawnHero_ContinueButton"),
				continueTutorialCb,
				SceneRegistry.TutorialDialogPopUpScene
			)
		);
	}
	
	private void OnTapTowerSlot1()
	{
		if(Director.instance.currentZoom > 1)
		{
			Director.instance.LookAtPosition(MissionController.instance.map.GetBuildableSpot("towerPoint0").transform.position);
		}
		
		UIManager.instance.CreateTutorialArrowDisplay(MissionController.instance.map.GetBuildableSpot("towerPoint0").transform, TutorialState.Step.MissionB_TapTowerSlot1, Vector3.zero);
	}
	
	private void OnTapAutoPlay()
	{
		MiniGameRealTime.instance.PauseTime();
	}
	
	private void OnWaitForEnemiesToDie()
	{
		MiniGameRealTime.instance.ResumeTime();
	}
	
	private IEnumerator OnSpawnFirstHeroCoroutine()
	{
		HeroInitialSpot[] spots = MissionController.instance.map.heroInitialSpots;
		
		if(Director.instance.currentZoom > 1)
		{
			Director.instance.LookAtPosition(VectorUtils.GetPosition2D(spots[0].transform.position), timeToLookAt: 0.5f);
			Director.instance.ZoomOut(true);
			yield return StartCoroutine(MiniGameRealTime.instance.Wait(0.5f));
		}
		
		// The hero is created inside the pod callback; firstHero is set later, when CreateHero's
		// own callback runs.
		yield return StartCoroutine(CreateEscapePod(spots[0].transform.position, delegate()
			{
				EntityFactory.instance.CreateHero(Arsenal.instance.currentDeck[0], spots[0].transform.position, delegate(HeroEntity h) 
					{
						firstHero = h;
					}
				);
			}
		));
		
		Director.instance.ZoomIn(true, 0.25f);
		yield return StartCoroutine(MiniGameRealTime.instance.Wait(0.25f));
		// This line needs firstHero to have been set by CreateHero's callback during the pod
		// coroutine or the 0.25 s wait.
		Director.instance.LookAtPosition(firstHero.position2D, timeToLookAt: 0.25f);
	}
	
	private void OnSelectHero()
	{	
		// Uses the first character in the list that is a HeroEntity.
		HeroEntity hero = EntityFactory.instance.characters.Find(c => c is HeroEntity) as HeroEntity;
		UIManager.instance.CreateTutorialArrowDisplay(hero.transform, TutorialState.Step.MissionB_SelectHero, 15.0f*Vector3.up);
	}
	
	private void OnMoveHero()
	{
		// Creates an empty object to act as the arrow target. Its local position is relative to
		// the map, because it is parented to the map first.
		GameObject tutorialSpot = new GameObject ();
		tutorialSpot.name = "tutorialSpot";
		tutorialSpot.transform.parent = MissionController.instance.map.transform;
		tutorialSpot.transform.localPosition = VectorUtils.GetPosition3D (TutorialHardcodeManager.missionBTargetPos);
		
		Director.instance.ZoomOut(true);
		Director.instance.LookAtPosition(TutorialHardcodeManager.missionBTargetPos);
		
		// The arrow is tied to the MissionB_MoveHero step.
		UIManager.instance.CreateTutorialArrowDisplay(tutorialSpot.transform, TutorialState.Step.MissionB_MoveHero, Vector3.zero);
	}
	
	private void OnSecondWave()
	{
		SpawnNextWave();
	}
	
	private void SpawnNextWave()
	{
		for (int i = 0; i < MissionController.instance.waves.Count; i++)
		{
			Wave wave = MissionController.instance.waves [i];
			if (!wave.hasSpawned)
			{
				wave.Spawn ();
				break;
			}
		}
	}
	
	private void OnActivateSkill()
	{
		MiniGameRealTime.instance.PauseTime();
	
		if(Director.instance.currentZoom > 1)
		{
			Director.instance.LookAtPosition(TutorialHardcodeManager.missionBTargetPos);
		}
	}

	private void OnSecondWaveFinish()
	{
		MiniGameRealTime.instance.ResumeTime();
	}
	
	private void OnSpawnMoreHeroes()
	{
		InputManager.instance.UntapAllHeroes();
		// The hero coroutine is not awaited, so the next wave spawns in the same frame that the
		// pods start.
		StartCoroutine(OnSpawnMoreHeroesCoroutine());
		
		SpawnNextWave();
	}
	
	private IEnumerator OnSpawnMoreHeroesCoroutine()
	{
		HeroInitialSpot[] spots = MissionController.instance.map.heroInitialSpots;
		// Both branches aim the camera at spot 2. When zoomed in, each 0.5 s camera move is
		// followed by a 0.55 s wait, so one move finishes before the next begins.
		if(Director.instance.currentZoom > 1)
		{
			Director.instance.LookAtPosition(VectorUtils.GetPosition2D(spots[2].transform.position), timeToLookAt: 0.5f);
			yield return StartCoroutine(MiniGameRealTime.instance.Wait(0.55f));
			Director.instance.ZoomOut(true, 0.5f);
			yield return StartCoroutine(MiniGameRealTime.instance.Wait(0.55f));
		}
		else
		{
			Director.instance.LookAtPosition(VectorUtils.GetPosition2D(spots[2].transform.position), timeToLookAt: 0.5f);
		}
		
		// The pod at spot 1 is not awaited; the pod at spot 2 starts 0.5 s later and the two
		// overlap. This coroutine ends when the spot 2 pod finishes.
		StartCoroutine(CreateEscapePod(spots[1].transform.position, delegate()
					{	
						EntityFactory.instance.CreateHero(Arsenal.instance.currentDeck[1], spots[1].transform.position, delegate(HeroEntity h) {});
			}
		));

		yield return StartCoroutine(MiniGameRealTime.instance.Wait(0.5f));
		
		yield return StartCoroutine(CreateEscapePod(spots[2].transform.position, delegate()
					{	
						EntityFactory.instance.CreateHero(Arsenal.instance.currentDeck[2], spots[2].transform.position, delegate(HeroEntity h) {});
			}
		));
	}
}
