/*
 * Presents one hired champion per scene instance. Start dequeues the next id from the shared gacha
 * model, fills the labels and force-side visuals, and lights rarity stars from the player's owned
 * instance. It then loads the theater asset, initializes its TheaterController, and hides the
 * loading container. OnContinueButton, which the back button also calls, pushes this scene again
 * while champion ids remain. After that it goes to badge results, or returns to the store or the
 * champion collection, or pops. Leaving puts entities to sleep and removes disposable singletons.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;
using System.Collections.Generic;
using System.Linq;

public class GachaChampionResultsController : SceneController
{
	public PrefabProxy championProxy;

	public UILabel nameLabel;
	public UILabel descriptionLabel;

	public UILabel skillLabel;

	public GameObject[] rarityStars;

	public UILabel towerAffinityLabel;

	public PrefabProxy theaterProxy;

	public Camera uiCamera;
	public Transform corner1;
	public Transform corner2;

	public GameObject theaterCharacterContainer;

	public GameObject theaterLoadingContainer;

	public GameObject[] forceSideContainers;

	public GameObject backgroundParticles;

	public UILabel newChampionLabel;

	public UILabel championClassLabel;

	GachaAnimationController.Model model;
	ChampionCollectionController.Structs.ChampionInfo championInfo;

	IEnumerator Start()
	{
		yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());

		ClientDataModel dm = ClientDataModel.current;

		model = SceneTransitionManager.CurrentSceneDM as GachaAnimationController.Model;

		if (model == null)
		{
			// Without a model, a random champion is shown on its own.
			ChampionDM randomChampion = dm.championsDM.GetRandomElement();
			if (randomChampion == null)
			{
				SceneTransitionManager.PopScene();
				yield break;
			}
			model = new GachaAnimationController.Model();
			model.championResultsIds = new Queue<string>();
			model.championResultsIds.Enqueue(randomChampion.id);
		}

		if (model.championResultsIds.Count == 0)
		{
			Log.Error("Couldn't retrieve next champion result");
			yield break;
		}

		championInfo = new ChampionCollectionController.Structs.ChampionInfo();

		string championId = model.championResultsIds.Dequeue();
		ChampionDM championDM = dm.championsDM.TryGetValue(championId);
		if (championDM == null)
		{
			Log.Error("Null champion for id {0}", championId);
			yield break;
		}

		// The champion model loads in the background while the labels are filled; only the theater
		// load further down is awaited.
		StartCoroutine(championProxy.ChangeAssetCoroutine(championDM.metaGameAsset, championDM.metaGameBundleId, -1, true));
		nameLabel.text = championDM.name;
		championClassLabel.text = championDM.championClassName;
		descriptionLabel.text = championDM.attackDescription;

		towerAffinityLabel.text = championDM.championAffinityTowerClassName;
		championInfo.championDM = championDM;
		foreach(GameObject go in forceSideContainers)
		{
			go.SetForceSide(championDM.forceSide);
		}

		if (CharacterDisplayFactory.instance != null)
			CharacterDisplayFactory.instance.playerForceSide = championDM.forceSide;

		// Finds the player's owned instance of this champion. With none, every star stays off and
		// the skill label is empty.
		ChampionInstance champ = Singleton<UserProfileManager>.instance.userProfile.champions.Values.FirstOrDefault(c => c.championId == championId);
		for (int i = 0; i < rarityStars.Length; i++)
		{
			// Stars light up to the rarity level: rarityLevel 3 with five stars lights the first
			// three.
			rarityStars[i].SetActive(champ != null && i < champ.rarityLevel);
		}

		skillLabel.text = champ == null || champ.skillDM == null ? string.Empty : champ.skillDM.name;
		championInfo.championInstance = champ;
		// Without a theater asset Start stops here, so the loading container stays visible and the
		// new-champion label and particles keep their scene state.
		if (string.IsNullOrEmpty(championDM.theaterAssetName)) {
			Log.Error("No theater found for champion {0}", championId);
			yield break;
		}

		newChampionLabel.gameObject.SetActive(model.wasChampionHired);
		backgroundParticles.SetActive(model.wasChampionHired);

		yield return StartCoroutine(theaterProxy.ChangeAssetCoroutine(championDM.theaterAssetName, championDM.theaterBundleId, -1, true));
		TheaterController t = theaterProxy.GetComponentInChildren<TheaterController>();
		if (t != null) {
			yield return StartCoroutine(t.InitializationCoroutine(championDM, uiCamera, corner1, corner2, theaterCharacterContainer));
		}
		// The loading container is hidden only after the frame that follows theater initialization
		// ends.
		yield return new WaitForEndOfFrame();
		theaterLoadingContainer.SetActive(false);
	}

	public override void OnBackButton()
	{
		OnContinueButton();
	}

	public void OnContinueButton()
	{
		if (model.championResultsIds.Count > 0) {
			Log.Debug("[SWTD-6731] GachaChampionResultsController: championResultsIds.count {0}", model.championResultsIds.Count);
			SceneTransitionManager.PushToScene(SceneRegistry.GachaChampionResultsScene, model);
		} else if (model.badgeResults != null && model.badgeResults.Count > 0) {
			Log.Debug("[SWTD-6731] GachaChampionResultsController: badgeResults.count {0}", model.badgeResults.Count);
			SceneTransitionManager.PushToScene(SceneRegistry.GachaBadgeResultsScene, model);
		} else if (model.previousScene == SceneRegistry.StoreScene) {
			SceneTransitionManager.PopToScene(SceneRegistry.StoreScene, model.storeModel);
        } else if (model.previousScene == SceneRegistry.ChampionCollectionScene) {
            // The tutorial advances only on the two unlock-results steps. The scene then returns
            // to the collection with the shown champion and whether it was hired.
            if ( ! TutorialState.IsDone)
            {
                if (TutorialState.currentStep == TutorialState.Step.Champion_UnlockResults ||
                    TutorialState.currentStep == TutorialState.Step.MigrationChampion_UnlockResults )
                {
                    TutorialState.Advance();
                }
            }
            SceneTransitionManager.PopToScene(SceneRegistry.ChampionCollectionScene, new ChampionCollectionSceneController.Model() { champion = championInfo, championRecentlyUnlocked = model.wasChampionHired });
		} else {
			SceneTransitionManager.PopScene();
		}
	}

	/// <summary>
	/// The base transition runs first. Then every entity is put to sleep when a factory exists, and
	/// the disposable singletons are cleared.
	/// </summary>
	public override IEnumerator OnBeginTransitionOut()
	{
		yield return StartCoroutine(base.OnBeginTransitionOut());
		if (EntityFactory.instance != null)
		{
			EntityFactory.instance.PutAllEntitiesToSleep();
		}
		DisposableSingletonManager.RemoveAllDisposableSingletons();
	}
}
