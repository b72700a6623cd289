/*
 * Pre-battle scene that lists active consumables and passive items, works out which event tickets
 * to spend, and starts either a regular mission or an event challenge. The Start coroutine waits
 * until the client is online, loads the scene model, and branches on model.challengeDm. A null
 * challenge means an energy mission with passive items and a possible first-win banner. A set
 * challenge requires an active event, uses tickets, and locks out passive items. The static
 * passiveItems list is shared with PassiveItemSelectionSlot, which edits it on every toggle.
 * OnStartButtonCoroutine rebuilds that list from the slots and sends it with the mission request
 * and reports.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PreBattleThirdController : SceneController 
{
	/// <summary>
	/// Key looked up in generalAssetsDM by LoadFirstWin.
	/// </summary>
	public static string FIRST_WIN_PREFAB = "FirstWinStartMission";
	/// <summary>
	/// The all of the equipped consumable slots for this controller.
	/// </summary>
	public ConsumableSelectionSlot[] activeBoosters; // the consumables displayed

	/// <summary>
	/// All the equipped passive items in this stage.
	/// </summary>
	public PassiveItemSelectionSlot[] passiveBoosters;

	/// <summary>
	/// The game object acting as a parent for the display of all the passive boosters available.
	/// </summary>
	public GameObject passiveBoostersContainer;

	/// <summary>
	/// The game object container for all the fancy particles played on loading mission.
	/// </summary>
	public GameObject energyParticles;

	/// <summary>
	/// Controller for the energy indicator.
	/// </summary>
	public EnergyIndicatorController energyIndicator;

	public PrefabProxy firstWinProxy;

	public GameObject energyContinueIcon;

	public GameObject ticketContinueIcon;	

	public EventCurrencyAmountController eventCurrencyAmountController;

	public PathAnimationController eventCurrencySpentAnimation;


	private PreBattleSecondController.Model model; // the scene model for this controller

	/// <summary>
	/// Static, so it outlives this scene instance. Slots add and remove ids as they toggle, and
	/// OnStartButtonCoroutine clears and rebuilds it from the slots.
	/// </summary>
	[HideInInspector] // for easier reporting
	public static List<string> passiveItems = new List<string>();

	//raw data
	private List<ConsumableDM> activeBoostersList;
	private List<PassiveItemDM> passiveBoostersList;
	/// <summary>
	/// Currency id mapped to the number of tickets to spend, filled by ConfigureTickets. It stays
	/// null outside challenges.
	/// </summary>
	private Dictionary<string, int> ticketsToUse;

	/// <summary>
	/// Set when a start begins, so further presses are ignored until a failure path clears it
	/// again.
	/// </summary>
	private bool startingMission = false;

	IEnumerator Start ()
	{
		energyParticles.SetActive(false);

		//Wait till we have data to show
		yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());

		//Initialize variables
		model = SceneTransitionManager.CurrentSceneDM as PreBattleSecondController.Model;
		// Without a scene model, fixed world and mission ids are used at difficulty 1 and
		// challenge level 1, with no challenge.
		if(model == null)
		{
			model = new PreBattleSecondController.Model
			{
				world = ClientDataModel.current.worldsDM["C01W01"],
				mission = ClientDataModel.current.missionsDM["C01W01M01"],
				difficulty = 1,
				challengeLevel = 1,
			};
		}

		if(model.challengeDm == null)
		{
			LoadFirstWin();
			energyContinueIcon.SetActive(true);
			ticketContinueIcon.SetActive(false);
		}
		else
		{
			energyContinueIcon.SetActive(false);
			ticketContinueIcon.SetActive(true);
			SWTDEventDM currentSWTDEvent = Singleton<SWTDEventManager>.instance.currentEvent;
			// A missing or inactive event sends the player back out and ends Start here, so the
			// booster lists and slots below are never configured.
			if(currentSWTDEvent == null || currentSWTDEvent.state != SWTDEventState.ACTIVE)
			{
				Singleton<SWTDEventManager>.instance.ReturnFromEvent();
				yield break;
			}
			else
			{
				StartCoroutine(Singleton<SWTDEventManager>.instance.CheckDayEndCoroutine());
			}
		}

		activeBoostersList = new List<ConsumableDM>();
		// A consumable is listed only if it has both a store entry and a consumablesDM entry;
		// store keys without a consumable are skipped.
		foreach (string key in ClientDataModel.current.consumablesStoreItems.Keys)
		{
			ConsumableDM consumableDm;
			
			if (ClientDataModel.current.consumablesDM.TryGetValue(key, out consumableDm))
			{
				activeBoostersList.Add(consumableDm);
			}
		}
		// Ascending storeIndex, which fixes which slot each consumable lands in.
		activeBoostersList.Sort(
			delegate(ConsumableDM a, ConsumableDM b) 
			{
				return a.storeIndex - b.storeIndex;
			}
			);

		passiveBoostersList = new List<PassiveItemDM>(ClientDataModel.current.passiveItemsDM.Values);

		// If no item has storeIndex 3, Find returns null and the Remove call changes nothing.
		passiveBoostersList.Remove(passiveBoostersList.Find((PassiveItemDM item) => item.storeIndex  == 3)); //Click health item

		passiveBoostersList.Sort(
			delegate(PassiveItemDM a, PassiveItemDM b) 
			{
				return a.storeIndex - b.storeIndex;
			}
			);

		// Must run after model is set. It does nothing outside challenges or when there is no
		// current event.
		ConfigureTickets();

		//Display the passive boosters only outside of challenges
		passiveBoostersContainer.SetActive(model.challengeDm == null);
		//Reset the list of selected passive items for this iteration
		if(model.challengeDm != null)
		{
			// Clearing before UpdateConsumablesUI makes every passive slot configure as
			// unselected, so no currency is reserved during a challenge.
			passiveItems.Clear();
		}


		UpdateConsumablesUI();
	}

	/// <summary>
	/// Picks tickets one cost unit at a time, using free currency first and then paid. For example,
	/// a cost of 3 with 1 free and 5 paid gives {free: 1, paid: 2}. When both run out, the
	/// remaining units are simply not assigned. The cost is boostCost when the challenge is
	/// boosted, otherwise ticketCost.
	/// </summary>
	private void ConfigureTickets()
	{
		SWTDEventDM eventModel = Singleton<SWTDEventManager>.instance.currentEvent;
		
		if(model.challengeDm == null || eventModel == null)
		{
			return;
		}
		
		UserProfile profile = Singleton<UserProfileManager>.instance.userProfile;
		
		string freeCurrencyName = eventModel.free_CurrencyId;
		string paidCurrencyName = eventModel.paid_CurrencyId;
		
		int currentTickCost = model.challengeBoost ? model.challengeDm.boostCost : model.challengeDm.ticketCost;
		
		int freeTickets = profile.currencies.TryGetValue(freeCurrencyName);
		int paidTickets = profile.currencies.TryGetValue(paidCurrencyName);
		
		ticketsToUse = new Dictionary<string, int>();
		
		for(int i = 0; i < currentTickCost; i++)
		{
			if(freeTickets > 0)
			{
				if(ticketsToUse.ContainsKey(freeCurrencyName))
				{
					ticketsToUse[freeCurrencyName]++;
				}
				else
				{
					ticketsToUse.Add(freeCurrencyName, 1);
				}

				freeTickets--;
			}
			else if(paidTickets > 0)
			{
				if(ticketsToUse.ContainsKey(paidCurrencyName))
				{
					ticketsToUse[paidCurrencyName]++;
				}
				else
				{
					ticketsToUse.Add(paidCurrencyName, 1);
				}

				paidTickets--;
			}
		}
	}

	private void UpdateConsumablesUI()
	{
		//Start tracking soft currency change here
		passiveBoosters[0].softCurrencyAmount.tempSoftCurrencyChange = 0;

		//UPDATE PASSIVE ITEMS
		int i = 0;
		// Slots and items are paired by index. Items beyond the slot count are not shown, and
		// unused slots are hidden below.
		for (i = 0; i < passiveBoosters.Length && i < passiveBoostersList.Count; i++)
		{
			//SLOTS FOR PASSIVE ITEMS
			passiveBoosters[i].Configure(passiveBoostersList[i], OpenShop);
		}

		// HIDE OTHER PASSIVE SLOTS
		while (i < passiveBoosters.Length)
		{
			passiveBoosters[i++].gameObject.SetActive(false);
		}

		//CHECK CHALLENGE REQUIREMENTS FOR AVAILABLE BUFFS
		if(model.challengeDm != null)
		{
			// A challenge that forbids consumables shows every active slot in its locked state and
			// skips the normal setup.
			NoConsumablesChallengeTypeDM noPowerUpsTypeDm = model.challengeDm.GetChallengeTypeDM<NoConsumablesChallengeTypeDM>();
			if(noPowerUpsTypeDm != null)
			{
				//Disable all support power up buttons and return
				foreach(ConsumableSelectionSlot slot in activeBoosters)
				{
					slot.Configure();
				}
				return;
			}
		}

		//UPDATE ACTIVE ITEMS
		for (i = 0; i < activeBoosters.Length && i < activeBoostersList.Count; i++)
		{
			//SLOTS FOR CONSUMABLES
			activeBoosters[i].Configure(activeBoostersList[i], OpenShop, ChangeSkillDescription);
		}
		
		// HIDE OTHER SLOTS
		while (i < activeBoosters.Length)
		{
			activeBoosters[i++].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// An empty id comes from a passive slot that lacked currency. Any other id opens that
	/// consumable's shop, whose purchase callback reruns UpdateConsumablesUI, which resets the
	/// pending change and reconfigures every slot.
	/// </summary>
	private void OpenShop(string id)
	{
		if(string.IsNullOrEmpty(id))
		{
			Singleton<IAPManager>.instance.ShowNotEnoughSoftCurrency();
		}
		else
		{
			PopupManager.ShowPopup(PopupDataModel.PreBattleShop(id, (string s) => UpdateConsumablesUI(), null, SceneRegistry.PreBattleShopPopUpScene));
		}
	}

	/// <summary>
	/// Opens the info popup with the card's name, description and its "on" art.
	/// </summary>
	private void ChangeSkillDescription(ConsumableDM cons)
	{
		PopupManager.ShowPopup(PopupDataModel.PreBattleSupportCards(cons.skillDM.name, cons.skillDM.description, cons.asset2dOn, SceneRegistry.PreBattleSupportCardsPopupScene));
	}

	/// <summary>
	/// Checks run in a fixed order. Outside challenges, zero energy opens the energy purchase popup
	/// instead. A relic count at the maximum opens a popup offering the relic inventory or a
	/// continue button that starts the mission anyway. Otherwise the mission starts at once.
	/// </summary>
	public void OnStartButton()
	{
		UserProfile profile = Singleton<UserProfileManager>.instance.userProfile;

		System.Action startMission = () => StartCoroutine(OnStartButtonCoroutine());

		if(model.challengeDm == null && profile.missionEnergy == 0)
		{
			PopupManager.ShowPopup(PopupDataModel.EmptyModel(SceneRegistry.EnergyPurchasePopUpScene));
			return;
		}

		if(profile.relics != null && profile.relics.Count >= ClientDataModel.current.generalConfigDM.maxRelicsAmount)
		{
			string title = Singleton<AppLocalization>.instance.Get("MaxRelics_Title");
			string message = string.Format(Singleton<AppLocalization>.instance.Get("MaxRelics_Msg"), ClientDataModel.current.generalConfigDM.maxRelicsAmount);
			string continueLabel = Singleton<AppLocalization>.instance.Get("MaxRelic_ContinueButtonLabel");
			string relicLabel = Singleton<AppLocalization>.instance.Get("MaxRelic_RelicButton");
			System.Action openRelics = () => SceneTransitionManager.PushToScene(SceneRegistry.RelicInventoryScene);

			PopupManager.ShowPopup(PopupDataModel.Full(title, message, relicLabel, openRelics, continueLabel, startMission, false, true, SceneRegistry.PopUpScene, false));
			return;
		}

		startMission();
	}

	private IEnumerator OnStartButtonCoroutine()
	{
		if(startingMission)
		{
			yield break;
		}

		startingMission = true;
		
		UICamera.StartBlockingInput();
		
		// The slots' isSelected state is authoritative here, so the list is rebuilt from the
		// configured slots rather than reused as it stands.
		passiveItems.Clear();
		
		foreach (PassiveItemSelectionSlot passiveItem in passiveBoosters)
		{
			if(passiveItem.passiveItemsDM != null && passiveItem.isSelected)
			{
				passiveItems.Add(passiveItem.passiveItemsDM.id);
			}
		}

		UserProfile profile = Singleton<UserProfileManager>.instance.userProfile;

		List<HeroInstance> heroes = new List<HeroInstance>(profile.currentDeck.Values);
		var heroIds = heroes.ConvertAll(item => item.id);
		
		int towerLevel = profile.towers[profile.currentSide].level;
		
		// A per-run id made by joining the user id, the mission id and a random float.
		string missionUid = profile.basicUserData._id + model.mission.id + Random.value;
		Singleton<UserProfileManager>.instance.lastPlayedMissionUid = missionUid;

		// Regular mission: play the energy animation, show the loading screen, then begin the
		// mission. The response callback reports it and moves to the mini game.
		if(model.challengeDm == null)
		{

			energyParticles.SetActive(true);
			yield return StartCoroutine(energyIndicator.ShowSpendAnimation());

			yield return StartCoroutine(LoadingPopupManager.ShowLoadingPopUpWithFadeIn(SceneTransition.TransitionType.ScreenShot, null, LoadingParams.Full | LoadingParams.BgmMusic));

			UICamera.StopBlockingInput();
			
			Singleton<SessionManager>.instance.BeginMission(
				model.mission.id, 
				heroIds, 
				model.difficulty, 
				passiveItems,
				resp => {
					// Soft currency spent is reported as the negated pending change; for example,
					// a change of -80 is reported as 80.
					Reporting.MissionStartEvent(
						model.mission, 
						missionUid, 
						heroes, 
						PreBattleThirdController.passiveItems, 
						-passiveBoosters[0].softCurrencyAmount.tempSoftCurrencyChange, 
						model.difficulty);

					Reporting.HeroRelicList();
					Reporting.TowerRelicList();
					
					SceneTransitionManager.PushToScene(SceneRegistry.MiniGameScene, new MiniGameSceneController.Model{
						missionId = model.mission.id,
						difficulty = model.difficulty,
						towerLevel = towerLevel,
						selectedPassiveItems = PreBattleThirdController.passiveItems,
						missionUid = missionUid
					});
				}
				);

			yield break;
		}

		// The event challenge path has three early exits, and each one unblocks input and clears
		// startingMission so that the button works again.
		SWTDEventDM currentSWTDEvent = Singleton<SWTDEventManager>.instance.currentEvent;
		if(currentSWTDEvent == null)
		{
			Log.Error("Event is not available!!!");
			UICamera.StopBlockingInput();
			startingMission = false;
			yield break;
		}
		
		EventDayDM dayModel = ClientDataModel.current.eventDaysDM.TryGetValue(profile.challengeEventUserData.dayId);
		
		if(currentSWTDEvent.state == SWTDEventState.NONE)
		{
			Log.Error("event hasn't started yet");
			UICamera.StopBlockingInput();
			startingMission = false;
			yield break;
		}
		else if(Singleton<SWTDEventManager>.instance.currentEventDay != dayModel || currentSWTDEvent.state == SWTDEventState.ENDED)
		{
			// When the saved day is no longer the current event day, or the event has ended, the
			// player is shown a popup, and confirming it collects that day's rewards through
			// OnEventDayEnd. For an ended event, the rewards are for the event's last day.
			string dayId = null;
			
			if(currentSWTDEvent.state == SWTDEventState.ENDED)
			{
				dayId = currentSWTDEvent.GetLastDayDm().id;
			}
			else
			{
				dayId = profile.challengeEventUserData.dayId;
			}
			
			if(string.IsNullOrEmpty(dayId))
			{
				Log.Error("dayId is null");
				UICamera.StopBlockingInput();
				startingMission = false;
				yield break;
			}
			
			UICamera.StopBlockingInput();
			PopupManager.ShowPopup(PopupDataModel.Ok(Singleton<AppLocalization>.instance.Get("EventEndPopup_Title"),
			                                         Singleton<AppLocalization>.instance.Get("EventEndPopup_DailyMessage"), 
			                                         () => StartCoroutine(OnEventDayEnd(dayId)),
			                                         SceneRegistry.PopUpScene));
			
			yield break;
		}
		
		
		ChallengeDifficulty difficulty;
		
		// Difficulties 1 and 2 both map to EASY, and any unlisted value also falls back to EASY.
		switch (model.difficulty) 
		{
		case 1:
		case 2:
			difficulty = ChallengeDifficulty.EASY;
			break;
		case 3:
			difficulty = ChallengeDifficulty.MEDIUM;
			break;
		case 4:
			difficulty = ChallengeDifficulty.HARD;
			break;
		default:
			difficulty = ChallengeDifficulty.EASY;
			break;
		}

		// -1 marks "not in frenzy" for the report and the mini game model.
		float frenzyMult = profile.IsInFrenzy ? profile.challengeEventUserData.frenzyMultiplier : -1f;

		bool tryConfirmPurchase = true;

		// The ticket spending animation runs alongside the path animation and sets the flag when
		// it finishes. The loop below waits for it. Without that controller the flag stays true
		// and the loop is skipped.
		if(eventCurrencyAmountController != null)
		{
			tryConfirmPurchase = false;

			int 	totalTickets = 0;

			foreach(string key in ticketsToUse.Keys)
			{
				totalTickets += ticketsToUse[key];
			}

			StartCoroutine(eventCurrencyAmountController.ShowSpendingAnimationCoroutine(totalTickets, 
				()=>
				{
					tryConfirmPurchase = true;
				}));
		}

		yield return StartCoroutine(eventCurrencySpentAnimation.StartAnimation());

		while(!tryConfirmPurchase)
		{
			yield return null;
		}

		yield return StartCoroutine(LoadingPopupManager.ShowLoadingPopUpWithFadeIn(SceneTransition.TransitionType.ScreenShot, null, LoadingParams.Full | LoadingParams.BgmMusic));

		UICamera.StopBlockingInput();
		
		// On error, startingMission is reset and the scene returns to the event board. Input has
		// already been unblocked before this call.
		Singleton<SessionManager>.instance.EventChallengeBegin(
			currentSWTDEvent.id,
			model.challengeDm.id,
			heroIds.ToArray(),
			passiveItems.ToArray(),
			model.challengeBoost,
			ticketsToUse,
			difficulty,
			(Error err, EventChallengeBeginResponse resp) =>
			{
				if(err != null)
				{
					Log.Error("EventChallengeBegin failed: " + err);
					startingMission = false;
					SceneTransitionManager.PopToScene(SceneRegistry.PreBattleEventBoardScene);
					return;
				}

				Reporting.EventChallengeStart(
					model.mission, 
					missionUid, 
					model.challengeDm, 
					heroes, 
					PreBattleThirdController.passiveItems, 
					-passiveBoosters[0].softCurrencyAmount.tempSoftCurrencyChange, 
					difficulty,
					towerLevel,
					model.challengeBoost,
					ticketsToUse,
					frenzyMult
				);

				string specialWaveId = null;
				// A non-empty payload becomes the special wave id for the mini game; otherwise it
				// stays null.
				if(resp != null && !string.IsNullOrEmpty(resp.payload))
				{
					specialWaveId = resp.payload;
				}

				Log.Debug("OnStartButtonCoroutine: specialWaveId: " + specialWaveId);

				SceneTransitionManager.PushToScene(SceneRegistry.MiniGameScene, new MiniGameSceneController.Model{
					missionId = model.mission.id,
					difficulty = model.difficulty,
					towerLevel = towerLevel,
					selectedPassiveItems = PreBattleThirdController.passiveItems,
					missionUid = missionUid,
					challengeDm = model.challengeDm,
					challengeLevel = model.challengeLevel,
					challengeFrenzyMult = frenzyMult,
					challengeSpecialWaveId = specialWaveId,
				});
			});
	}

	/// <summary>
	/// Requests the ended day's rewards and polls until the callback sets ready, which happens on
	/// error too. Results are shown only if the payload reports a change or at least one reward;
	/// otherwise the scene returns to the event board.
	/// </summary>
	private IEnumerator OnEventDayEnd(string dayId)
	{		
		EventCollectedData eventDataCollect = null;
		bool ready = false;
		
		Singleton<SessionManager>.instance.EventLastDayRewards(dayId, (err, resp) =>
		{
			
			if(err == null && resp.payload != null)
			{
				
				if(resp.payload.change || resp.payload.rewards.Length > 0)
				{
					eventDataCollect = resp.payload;
				}
			}
			
			ready = true;
		});
		
		while(!ready)
		{
			yield return null;
		}
		
		if(eventDataCollect == null)
		{
			//end day with no reward
			SceneTransitionManager.PopToScene(SceneRegistry.PreBattleEventBoardScene);
		}
		else
		{
			SceneTransitionManager.PushToScene(SceneRegistry.EventPreviousResult, new EventPreviousResultController.Model()
				{
					eventDataCollect = eventDataCollect
				});
		}
	}
	
	/// <summary>
	/// The first-win asset loads only when first win is enabled and its delta time is 0 or less. It
	/// also needs a proxy and a non-empty asset name; a missing asset entry only logs a warning.
	/// </summary>
	private void LoadFirstWin()
	{
		UserProfile profile = Singleton<UserProfileManager>.instance.userProfile;
		
		if(!profile.IsFirstWinEnable || profile.FirstWinDeltaTime > 0)
		{
			return;
		}

		if(firstWinProxy != null)
		{
			AssetScreenDM firstWin = ClientDataModel.current.generalAssetsDM.TryGetValue(FIRST_WIN_PREFAB);
			if(firstWin == null)
			{
				Log.Warning("Unable to load full bg: general asset id: {0}", FIRST_WIN_PREFAB);
			}
			else if(!string.IsNullOrEmpty(firstWin.assetName))
			{
				StartCoroutine(firstWinProxy.ChangeAssetCoroutine(firstWin.assetName, firstWin.bundleId, -1, true));
			}
		}
	}

}
