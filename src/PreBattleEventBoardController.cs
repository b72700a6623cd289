/*
 * Pre-battle board for a challenge event. It lists the current challenge for each difficulty in a
 * slot, shows details and a map preview for the selected one, and starts the mini-game at the
 * normal or boosted cost. Awake collects the slots and hides the sections. Start checks that a
 * challenge event is active and refreshes user data, returning from the event whenever data is
 * missing. It then configures the tier, frenzy timer, slots, default selection and elite bonus,
 * and starts the day-end check. SelectChallenge updates the details and restarts the map loading.
 * CheckNextScene checks the ticket balance and may ask for confirmation before GoToNextScene
 * pushes the mini-game.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common.Singleton;

public class PreBattleEventBoardController : SceneController
{
	public UILabel tierLabel;
	public GameObject frenzyContainer;
	public TimerController frenzyTimer;
	public GameObject boardContainer;

	public GameObject detailContainer;
	public UILabel missionLabel;
	public UILabel descriptionLabel;
	public PrefabProxy mapProxy;
	public GameObject mapLoadingContainer;
	public UIButton nextButton, boostButton;
	public UILabel nextButtonLabel, boostButtonLabel, bonusButtonLabel;

	public GameObject eliteHeroContainer;
	public PrefabProxy eliteHeroProxy;
	public UILabel eliteHeroBonusLabel;

	ChallengeSlotController[] challengeSlots;
	/// <summary>
	/// -1 means no valid slot is selected; SelectChallenge compares slot.index against this to skip
	/// reselecting the same slot.
	/// </summary>
	private int currentSlotIndex = -1;
	private ChallengeSlotController currentSlot;

	/// <summary>
	/// Keeps the running map-preview coroutine so a new selection can stop it first.
	/// </summary>
	private IEnumerator currentMapLoading;
	/// <summary>
	/// Maps each difficulty to its reporting string, which stays empty for difficulties that have
	/// no challenge.
	/// </summary>
	private Dictionary<ChallengeDifficulty, string> challengeTypesReport;

	public override void Awake()
	{
		// Slots are kept in hierarchy order, and Start pairs the i-th slot with the i-th
		// difficulty value.
		challengeSlots = boardContainer.GetComponentsInChildren<ChallengeSlotController>();
		boardContainer.SetActive(false);
		frenzyContainer.SetActive(false);
		detailContainer.SetActive(false);
		eliteHeroContainer.SetActive(false);
		base.Awake();
	}

	IEnumerator Start()
	{
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

		// check if no event is active
		SWTDEventDM currentEvent = SWTDEventManager.instance.currentEvent;
		// Requires the event's state to be ACTIVE as well as an active challenge event.
		if (!SWTDEventManager.instance.IsEventOfTypeActive(SWTDEventType.CHALLENGE) || currentEvent.state != SWTDEventState.ACTIVE)
		{
			SWTDEventManager.instance.ReturnFromEvent();
			yield break;
		}

		// refresh, to make sure challenges are updated
		yield return StartCoroutine(SWTDEventManager.instance.RefreshCurrentEventUserDataCoroutine());

		// get userProfile and challenges
		ChallengeEventBasicData data = UserProfileManager.instance.userProfile.challengeEventUserData;
		if (data == null)
		{
			SWTDEventManager.instance.ReturnFromEvent();
			yield break;
		}

		// configure labels
		tierLabel.SetLocalizationParameters(AppLocalization.instance.Get("Bracket_" + data.currentBracket));

		// configure frenzy
		bool frenzy = UserProfileManager.instance.userProfile.IsInFrenzy;
		frenzyContainer.SetActive(frenzy);
		if (frenzy)
		{
			frenzyTimer.SetEndTime(data.frenzyEndTs);
			// OnFrenzyEnd removes this subscription itself when it runs.
			frenzyTimer.onReachedZero += OnFrenzyEnd;
		}

		if (data.currentChallenges == null)
		{
			SWTDEventManager.instance.ReturnFromEvent();
			yield break;
		}

		// configure details
		ChallengeDifficulty[] chDiff = Enum.GetValues(typeof(ChallengeDifficulty)) as ChallengeDifficulty[];
		challengeTypesReport = new Dictionary<ChallengeDifficulty, string>();
		int i = 0;
		// i is declared outside the loop so the next loop continues from where this one stopped.
		for (; i < chDiff.Length && i < challengeSlots.Length; ++i)
		{
			challengeTypesReport.Add(chDiff[i], string.Empty);
			string challengeId;
			if (data.currentChallenges.TryGetValue(chDiff[i], out challengeId))
			{
				challengeSlots[i].Configure(challengeId, chDiff[i], frenzy);
				challengeSlots[i].onClickAction = SelectChallenge;
				challengeTypesReport[chDiff[i]] = ReportingUtils.EventChallengeTypes(challengeSlots[i].challenge);
			}
			else
				challengeSlots[i].Configure(null, ChallengeDifficulty.MEDIUM, false); // unknown slots
		}
		for (; i < challengeSlots.Length; ++i) challengeSlots[i].Configure(null, ChallengeDifficulty.MEDIUM, false); // unknown slots

		// configure default selection
		SelectChallenge(challengeSlots.Length == 0 ? null : challengeSlots[0]);

		boardContainer.SetActive(true);

		// set elite bonus
		float eliteBonus = ChallengeDM.GetEliteEPMultiplier();
		eliteHeroContainer.SetActive(eliteBonus > 1f);
		// The multiplier is shown as a percentage: 1.25 displays as 25.
		eliteHeroBonusLabel.SetLocalizationParameters((eliteBonus - 1f) * 100f);
		if (eliteBonus > 1f)
		{
			// Finds the owned champion whose id matches the event's hero offer.
			ChampionInstance championData = UserProfileManager.instance.userProfile.champions.Values.Where(e => e.championId == SWTDEventManager.instance.heroOfferId).FirstOrDefault();
			StartCoroutine(eliteHeroProxy.ChangeAssetCoroutine(championData.championDM.portraitAssetName, championData.championDM.metaGameBundleId));
		}
		StartCoroutine(SWTDEventManager.instance.CheckDayEndCoroutine());
	}

	void SelectChallenge(ChallengeSlotController slot)
	{
        bool validSlot = slot != null && slot.challenge != null;
        // Reselecting the same valid slot does nothing; an invalid slot always goes on to reset
        // the panel.
        if (validSlot && currentSlotIndex == slot.index)
			return;

		currentSlot = slot;
        currentSlotIndex = validSlot ? slot.index : -1;

		// Show detail for this slot
		detailContainer.SetActive(validSlot);
		nextButton.isEnabled = validSlot;
		// Boost is enabled only for difficulties at or above EASY.
		boostButton.isEnabled = validSlot && slot.challengeDifficulty >= ChallengeDifficulty.EASY;

		nextButtonLabel.SetLocalizationParameters(validSlot ? slot.challenge.ticketCost : 0);
		boostButtonLabel.SetLocalizationParameters(validSlot ? slot.challenge.boostCost : 0);

		if (validSlot)
		{
			missionLabel.text = slot.challenge.name;
			descriptionLabel.text = slot.challenge.description;
			string str = "PreBattleEventBoard_NoBonus";
			// Difficulties other than EASY and MEDIUM keep the no-bonus key.
			switch (slot.challengeDifficulty)
			{
			case ChallengeDifficulty.EASY: str = "PreBattleEventBoard_EasyBonus"; break;
			case ChallengeDifficulty.MEDIUM: str = "PreBattleEventBoard_MediumBonus"; break;
			}
			bonusButtonLabel.text = AppLocalization.instance.Get(str);
            MissionDM mission = ClientDataModel.current.missionsDM.TryGetValue(slot.challenge.missionId);
            mapProxy.gameObject.SetActive(mission != null);
            if (mission != null)
			{
				// The earlier load is stopped so a slower, earlier map cannot finish after the new
				// one.
				if (currentMapLoading != null)
					StopCoroutine(currentMapLoading);
				currentMapLoading = ChangeMapCoroutine(mission);
				StartCoroutine(currentMapLoading);
			}
		}
		else
			bonusButtonLabel.text = AppLocalization.instance.Get("PreBattleEventBoard_NoBonus");

		foreach (ChallengeSlotController cs in challengeSlots)
			cs.SetSelected(validSlot && cs.index == currentSlotIndex);
	}

	IEnumerator ChangeMapCoroutine(MissionDM mission)
	{
		mapLoadingContainer.SetActive(true);
		yield return StartCoroutine(mapProxy.ChangeAssetCoroutine(mission.mapPreviewAssetName, mission.mapPreviewBundleId));
		mapLoadingContainer.SetActive(false);
	}

	void OnFrenzyEnd()
	{
		frenzyContainer.SetActive(false);
		foreach (ChallengeSlotController cs in challengeSlots)
			cs.SetFrenzy(false);
		frenzyTimer.onReachedZero -= OnFrenzyEnd;
	}

	public void OnNextButton()
	{
		CheckNextScene(false);
	}

	public void OnBoostButton()
	{
		CheckNextScene(true);
	}

	public void OnBoostHelpButton()
	{
		PopupManager.ShowPopup(PopupDataModel.Ok(null, null, SceneRegistry.PlayWithBoostHelpPopUp));
	}

	void CheckNextScene(bool challengeBoost)
	{
		if (currentSlot == null || currentSlot.challenge == null)
		{
			Log.Error("Trying to access a null challenge!");
			return;
		}

		UserProfile userProfile = UserProfileManager.instance.userProfile;
		int cost = challengeBoost ? currentSlot.challenge.boostCost : currentSlot.challenge.ticketCost;
		// Affordability is checked against eventEnergy, using the boost cost or the normal ticket
		// cost.
		if (userProfile.eventEnergy < cost)
		{
			IAPManager.instance.ShowNotEnoughtEventCurrency();
			return;
		}

		int freeTickets = userProfile.freeTicketsAmount;
		int premiumTickets = userProfile.premiumTicketsAmount;
		// Asks for confirmation when free tickets exist but cannot cover the cost and premium
		// tickets are available. For example, a cost of 3 with 1 free and 5 premium tickets shows
		// the popup; with 0 free tickets it goes straight on.
		if (freeTickets > 0 && freeTickets < cost && premiumTickets > 0)
		{
			PopupManager.ShowPopup(PopupDataModel.CancelOk(AppLocalization.instance.Get("PreBattle_UsingPaidTickets_Title"), AppLocalization.instance.Get("PreBattle_UsingPaidTickets_Message"), () => { GoToNextScene(challengeBoost); }, null, SceneRegistry.GenericPopUpScene));
			return;
		}
		GoToNextScene(challengeBoost);
	}

	void GoToNextScene(bool challengeBoost)
	{
		int towerLevel = currentSlot.level;
		if (challengeBoost)
		{
			// Boost lowers the tower level by a control value, the hard one above EASY and the
			// easy one otherwise, never below 1: level 5 with a difference of 2 gives 3, and level
			// 2 with a difference of 3 gives 1.
			if (currentSlot.challengeDifficulty > ChallengeDifficulty.EASY)
				towerLevel = Mathf.Max(1, towerLevel - ClientDataModel.current.eventControlVarsDM.hardChallengeTowerLevelDiff);
			else
				towerLevel = Mathf.Max(1, towerLevel - ClientDataModel.current.eventControlVarsDM.easyChallengeTowerLevelDiff);
		}
		string missionId = currentSlot.challenge.missionId;
		// missionUid joins the user id, the mission id and a random float, so repeated runs of the
		// same mission get different ids.
		SceneTransitionManager.PushToScene(SceneRegistry.MiniGameScene, new MiniGameSceneController.Model { missionId = missionId, difficulty = currentSlot.difficulty, towerLevel = towerLevel,
			missionUid = UserProfileManager.instance.userProfile.basicUserData._id + missionId + UnityEngine.Random.value, challengeDm = currentSlot.challenge, challengeLevel = currentSlot.level });
	}
}
