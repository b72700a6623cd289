/*
 * Presents the champion currently offered by the active event. After going online, Start returns
 * from the event if none is active. It then looks up the offered champion, sets the force side on
 * the character display factory and fills the offer, theater and disclaimer labels. Next it loads
 * the champion's meta-game asset, and only after that fills the skill labels and the offer timer.
 * Theater assets load in a separate coroutine, which initializes the theater controller and then
 * hides the loading overlay. When the scene transitions out, entities are put to sleep and every
 * disposable singleton is removed.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;
using System.Collections.Generic;

public class EventChampionPromotionController : SceneController
{
	public bool debugMode;
	public string debugHeroId;

	public UILabel nameLabel;
	public UILabel descriptionLabel;
	public UILabel typeLabel;
	public UILabel skillNameLabel;
	public UILabel skillDescriptionLabel;
	public UILabel disclaimerLabel;
	public UILabel offerLabel;
	public UILabel[] theaterLabels;
	public GameObject timerContainer;
	public TimerController timer;

	public GameObject heroCharacterContainer;
	public PrefabProxy prefabProxy;
	public PrefabProxy theaterPrefabProxy;
	public Camera uiCamera;
	public Transform corner1, corner2;
	public ForceSideUIController theatherBG;
	public GameObject theatherLoadingContainer;

	ChampionDM championDM;

	IEnumerator Start()
	{
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

		if (!SWTDEventManager.instance.IsAnyEventActive())
		{
			SWTDEventManager.instance.ReturnFromEvent();
			yield break;
		}

		if (theatherLoadingContainer != null)
			theatherLoadingContainer.SetActive(true);

		string championId = string.Empty;
		// Because debugMode is cleared just above, the champion id here always comes from the
		// event manager's hero offer.
		debugMode = false;
		if (!debugMode)
		{
			// need to lower lag so ReturnFromEvent on failure doesn't destroy this scene before hero and event data is retrieved
			yield return null;
			championId = SWTDEventManager.instance.heroOfferId;
		}

		championDM = ClientDataModel.current.championsDM.TryGetValue(championId);

		// An unknown or empty id ends Start with the labels unset and the loading overlay still
		// showing.
		if (championDM == null)
			yield break;

		// Set before any champion asset is loaded below.
		DisposableSingleton<CharacterDisplayFactory>.instance.playerForceSide = championDM.forceSide;

		string offerText = "EventChampionPromotion_Offer";
		string theaterText = "EventChampionPromotion_ExclusiveSkill";
		// Arena events use their own theater text key.
		if (SWTDEventManager.instance.IsEventOfTypeActive(SWTDEventType.ARENA))
		{
			theaterText = "EventChampionPromotion_ExclusiveSkill_Arena";
		}
		offerLabel.text = AppLocalization.instance.Get(offerText);
		foreach (UILabel l in theaterLabels)
		{
			l.text = AppLocalization.instance.Get(theaterText);
		}
		// The disclaimer receives the localized name of the champion's force side.
		disclaimerLabel.SetLocalizationParameters(AppLocalization.instance.Get(championDM.forceSide.ToString()));
		// SetLabels and SetTimer run only after this asset has finished loading.
		yield return StartCoroutine(prefabProxy.ChangeAssetCoroutine(championDM.metaGameAsset, championDM.metaGameBundleId, -1, true));
		SetLabels();
		SetTimer();

		StartCoroutine(WaitForTheaterAssetsToBeLoaded(championDM));
	}

	IEnumerator WaitForTheaterAssetsToBeLoaded(ChampionDM championDM)
	{
		if (debugMode)
			yield return StartCoroutine(theaterPrefabProxy.ChangeAssetCoroutine(theaterPrefabProxy.debugPrefab, -1, true));
		else if (!string.IsNullOrEmpty(championDM.theaterAssetName))
			yield return StartCoroutine(theaterPrefabProxy.ChangeAssetCoroutine(championDM.theaterAssetName, championDM.theaterBundleId, -1, true));
		else
		{
			// Returning here leaves the loading overlay visible.
			Log.Error("championDM.theaterAssetName is null...hero id " + championDM.id);
			yield break;
		}

		TheaterController theater = theaterPrefabProxy.GetComponentInChildren<TheaterController>();
		// If the loaded prefab has no TheaterController, initialization is skipped, but the
		// overlay is still hidden.
		if (theater != null)
			yield return StartCoroutine(theater.InitializationCoroutine(championDM, uiCamera, corner1, corner2, heroCharacterContainer));
		// Waits for the end of the frame before the overlay is hidden.
		yield return new WaitForEndOfFrame();

		if (theatherLoadingContainer != null)
			theatherLoadingContainer.SetActive(false);
	}

	void SetTimer()
	{
		// An end timestamp of zero or below hides the timer instead of counting down.
		if (SWTDEventManager.instance.heroOfferEndTs > 0)
		{
			timerContainer.SetActive(true);
			timer.SetEndTime(SWTDEventManager.instance.heroOfferEndTs);
		}
		else
		{
			timerContainer.SetActive(false);
		}
	}

	void SetLabels()
	{
		nameLabel.text = championDM.name;
		descriptionLabel.text = championDM.attackDescription;
		// Attack types not listed in the switch leave the key null, and that null is passed to Get
		// unchanged.
		string attackTypeLocId = null;
		switch(championDM.attackType)
		{
		case AttackType.MELEE:
			attackTypeLocId = "Gacha_Melee";
			break;
		case AttackType.RANGE:
			attackTypeLocId = "Gacha_Range";
			break;
		case AttackType.PULSE:
			attackTypeLocId = "Gacha_Pulse";
			break;
		case AttackType.ARTILLERY:
			attackTypeLocId = "Gacha_Artillery";
			break;
		case AttackType.RAY:
			attackTypeLocId = "Gacha_Ray";
			break;
		}
		typeLabel.text = AppLocalization.instance.Get(attackTypeLocId);
	}

	public void OnGachaButton()
	{
	}

	public override IEnumerator OnBeginTransitionOut()
	{
		// The base transition finishes before the entity and singleton cleanup runs.
		yield return StartCoroutine(base.OnBeginTransitionOut());
		if (DisposableSingleton<EntityFactory>.instance != null)
			DisposableSingleton<EntityFactory>.instance.PutAllEntitiesToSleep();
		DisposableSingletonManager.RemoveAllDisposableSingletons();
	}
}
