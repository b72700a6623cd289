/*
 * Drives the mission list for one world: once the game is online it takes the world from the scene
 * model, or a fixed default world, splits its missions into light-side and dark-side lists and
 * feeds them to a scrollable table whose rows each hold one mission of each side. Picking a
 * mission first runs any pending dynamic tutorials one after another. It then opens a pre-battle
 * popup whose callbacks start the mission or push the deck editor. Start also sets up buttons to
 * neighbouring planets, loads the background and may offer a rate-app popup. The transition into
 * the scene waits until that loading is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common.Singleton;
using UnityEngine;

public class StageSelectionController : SceneController
{
	/// <summary>
	/// Scene data passed in on transition: worldDM picks the world shown, and a non-null
	/// preBattleModel makes Start reopen that pre-battle popup after loading.
	/// </summary>
	public class Model : SceneModel
	{
		public WorldDM worldDM;
		public PreBattlePopupController.Model preBattleModel;
		public bool fromMinigame;												// true is the user comes from MiniGame pressing "VIEW IN MAP" button

		public Model ()
		{
		}

		/// <summary>
		/// Shallow copy: the new model shares the same worldDM and preBattleModel objects.
		/// </summary>
		public Model Clone ()
		{
			return new Model ()
			{
				worldDM = this.worldDM,
				preBattleModel = this.preBattleModel,
                fromMinigame = this.fromMinigame
			};
		}
	}

	/// <summary>
	/// True only while the tutorial is unfinished and sits at one of the two pre-battle steps.
	/// </summary>
	private bool IsInTutorial
	{
		get
		{
			return !TutorialState.IsDone && (TutorialState.currentStep == TutorialState.Step.PreBattle_Stage 
			                               				|| TutorialState.currentStep == TutorialState.Step.PreBattle_StageDetail);
		}
	}

	public const string difficultyDynamicTutorialId = "DT_ChangeDifficulty";
	public const string raidDynamicTutorialId = "DT_Raid";

	public ScrollableList table;
	public PrefabProxy backgroundProxy;
	public UILabel titleLabel;
	public PlanetSelectionFriendsController friendsController;
	public GameObject objectivesButton;
	public ForceFactionUIController lightFactionIcon;
	public ForceFactionUIController darkFactionIcon;

	private Model model;
	/// <summary>
	/// Missions of each side in the order of worldDM.missions; table row pos shows
	/// lightSideList[pos] and darkSideList[pos].
	/// </summary>
	private List<MissionDM> lightSideList;
	private List<MissionDM> darkSideList;
	private bool assetsLoaded;
    public GoToPlanetController nextPlanetButton;
    public GoToPlanetController prevPlanetButton;

	public TutorialUIController tutorialController;

	public override void Awake()
	{
		base.Awake ();
		assetsLoaded = false;
	}

	private IEnumerator Start()
	{
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

		model = SceneTransitionManager.CurrentSceneDM as Model;
		// Without a model of this type from the transition, the world with a fixed id is shown.
		if (model == null) 
		{
			model = new Model ()
			{
				worldDM = ClientDataModel.current.worldsDM["C01W01"]
			};
		}

		titleLabel.text = model.worldDM.name;
		lightFactionIcon.OnUpdateFaction (model.worldDM.lightSide_Faction);
		darkFactionIcon.OnUpdateFaction (model.worldDM.darkSide_Faction);

		objectivesButton.SetActive(ClientDataModel.current.IsAchievementEnabled(AchievementType.PLANETARY_ACHIEVEMENT));

		// Gather missions from world model
		lightSideList = model.worldDM.missions.FindAll (m => m.forceSide == ForceSide.LIGHT_SIDE);
		darkSideList = model.worldDM.missions.FindAll (m => m.forceSide == ForceSide.DARK_SIDE);

		table.SetConfigureInstanceDelegate (ConfigureInstance);
		// There is one row per index of the longer side list plus one more. For example, 10 light
		// and 8 dark missions give 11 rows, and the last row gets null for both sides from
		// ConfigureInstance. The tutorial world always gets 15 rows.
		int tableCount = model.worldDM.id != TutorialHardcodeManager.tutorialWorldId ? (int) Mathf.Max (lightSideList.Count, darkSideList.Count) + 1 : 15;
		table.ReloadData (tableCount);

		MissionProgress lastMissionPlayed = MissionUtils.GetLastMissionPlayed();

		if (lastMissionPlayed == null)
		{
			table.GotoTop();
		}
		else
		{
			// Jump to last mission played
			int index = lightSideList.FindIndex(m => m.id == lastMissionPlayed.id);
			if(index < 0) 
			{
				index = darkSideList.FindIndex(m => m.id == lastMissionPlayed.id);
			}
			if(index < 0) 
			{
				table.GotoTop();
			}
			else 
			{
				table.GotoListItem(index, false);
			}
		}

		//We cange planet to planet
        List<WorldDM> worlds = new List<WorldDM>(ClientDataModel.current.worldsDM.Values);
        worlds.RemoveAll(w => w.id == TutorialHardcodeManager.tutorialWorldId);
        worlds.Sort((WorldDM a, WorldDM b) =>
            {
                return a.planetOrder - b.planetOrder;
            }
        );

        if (!TutorialState.IsDone)
        {
            nextPlanetButton.gameObject.SetActive(false);
            prevPlanetButton.gameObject.SetActive(false);
        }       
        else
        {
            // For example, with three worlds and this one at index 2, next is hidden and previous
            // points to index 1. A world not found (index -1) hides both buttons.
            int worldIndex = worlds.FindIndex(w => w.id == model.worldDM.id);
            if (worldIndex >= 0 && worldIndex < worlds.Count - 1)
            {
                nextPlanetButton.Configure(worlds[worldIndex + 1]);
            }
            else
            {
                nextPlanetButton.Hide();
            }

            if (worldIndex >= 1)
            {
                prevPlanetButton.Configure(worlds[worldIndex - 1]);
            }
            else
            {
                prevPlanetButton.gameObject.SetActive(false);
            }
        }

		// Change background
		yield return StartCoroutine (backgroundProxy.ChangeAssetCoroutine (
			model.worldDM.backgroundAssetName, model.worldDM.backgroundBundle, gameObject.layer));

        // The rate-app popup is tried only when arriving from a mini game with no pre-battle popup
        // about to be reopened.
        if (model.fromMinigame && model.preBattleModel == null)
        {
            TryShowRateAppPopUp(lastMissionPlayed, UserProfileManager.instance.lastPlayedMissionUid);
        }

        // Set only after the background coroutine has finished, which releases
        // OnBeginTransitionIn.
        assetsLoaded = true;
		friendsController.Configure (model.worldDM.id);

		// Invoke the mission select callback if we have a prebattle model
		if (model.preBattleModel != null) 
		{
			this.OnStageSelect (model.preBattleModel);
			model.preBattleModel = null;
		}
	}

	/// <summary>
	/// Holds the base transition, checking once per frame, until Start sets assetsLoaded.
	/// </summary>
	public override IEnumerator OnBeginTransitionIn ()
	{
		while (!assetsLoaded) 
		{
			yield return null;
		}
		yield return StartCoroutine (base.OnBeginTransitionIn ());
	}

	/// <summary>
	/// The table calls this for each row, passing the pos-th mission of each side, or null past a
	/// list's end, to the row item with OnStageSelect as the click handler. In the tutorial, row
	/// 0's dark-side button is added to the allowed buttons and the tutorial overlay is moved onto
	/// it.
	/// </summary>
	private void ConfigureInstance (Transform t, int pos)
	{
		MissionDM lightMission = pos < lightSideList.Count ? lightSideList [pos] : null;
		MissionDM darkMission = pos < darkSideList.Count ? darkSideList [pos] : null;
		StageSelectionListItemController item = t.GetComponent<StageSelectionListItemController> ();
		if (item != null) 
		{
			item.Configure (lightMission, darkMission, OnStageSelect);
			if (IsInTutorial && pos == 0)
			{
				tutorialController.availableButtons.Add(item.darkSlot.button);
				tutorialController.container.transform.position = item.darkSlot.transform.position;
			}
		}
	}

	/// <summary>
	/// A locked mission only shows the lock popup. For an unlocked one, this queues the dynamic
	/// tutorials still to be shown and hands the queue on. The difficulty tutorial comes first,
	/// when the player has three stars at difficulty 1 on this mission. The raid tutorial follows,
	/// when the profile can raid.
	/// </summary>
	private void OnStageSelect (MissionDM missionDM)
	{
		if (MissionUtils.IsMissionUnlocked (missionDM)) 
		{
			var userProfile = UserProfileManager.instance.userProfile;
            var pendingDynamicTutorialsSteps = new Queue<string>();

            if (!DynamicTutorialsState.instance.isStepCompleted(difficultyDynamicTutorialId))
            {
                MissionProgress missionProgress = userProfile.missions == null ? null :
                                                  userProfile.missions.TryGetValue(missionDM.id);
                if (missionProgress != null
                    && missionProgress.difficulty == 1
                    && missionProgress.starsAmount == StarsAmount.THREE)
                {
                    pendingDynamicTutorialsSteps.Enqueue(difficultyDynamicTutorialId);
                }
            }

            if (!DynamicTutorialsState.instance.isStepCompleted(raidDynamicTutorialId)
                && userProfile.CanRaidMissions())
            {
                pendingDynamicTutorialsSteps.Enqueue(raidDynamicTutorialId);
            }

            OnStageSelect(missionDM, pendingDynamicTutorialsSteps);
		}
		else
		{
			PopupManager.ShowPopup(PopupDataModel.PreBattleLock(missionDM));
		}
	}

    /// <summary>
    /// Each dequeued id goes to CheckStepById, whose callback calls this method again with the
    /// shorter queue. The pre-battle popup for this world and mission opens only once the queue is
    /// empty.
    /// </summary>
    private void OnStageSelect (MissionDM missionDM, Queue<string> pendingDT)
    {
        if (pendingDT.Count == 0)
        {
            OnStageSelect(PopupDataModel.PreBattle(this.model.worldDM, missionDM));
        }
        else
        {
            DynamicTutorialsState.instance.CheckStepById(pendingDT.Dequeue(), missionDM.forceSide, delegate()
            {
                this.OnStageSelect(missionDM, pendingDT);
            });
        }
    }

	/// <summary>
	/// Entering the pre-battle popup during the tutorial advances the tutorial one step; both
	/// callbacks capture this popup's mission.
	/// </summary>
	private void OnStageSelect(PreBattlePopupController.Model preBattleModel)
	{
		if (IsInTutorial) 
		{
			TutorialState.Advance();
		}

		var mission = preBattleModel.missionDM;
		preBattleModel.startMissionCb = delegate(int difficulty) 
		{
			// At the tutorial's start-mission step the chosen difficulty is ignored and the fixed
			// tutorial mission starts instead.
			if (!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.PreBattle_StartMission)
			{
				StartTutorialMission();
			}
			else 
			{
				MissionUtils.StartMission(mission, difficulty);
			}
		};

		preBattleModel.editDeckCb = delegate(int difficulty) 
		{
			OnEditDeck (mission, difficulty);
		};
		PopupManager.ShowPopup(preBattleModel);

	}

	/// <summary>
	/// The mission uid is the user id, the mission id and a random number as text, joined together;
	/// the mission runs at difficulty 1 and tower level 1.
	/// </summary>
	private void StartTutorialMission()
	{
		TutorialState.Advance();

		var mid = TutorialHardcodeManager.secondTutorialMissionId;
		var muid = BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile.basicUserData._id + mid + UnityEngine.Random.value.ToString();
		SceneTransitionManager.PushToScene(
			SceneRegistry.MiniGameScene, 
			new MiniGameSceneController.Model() 
			{
				missionId = mid,
				difficulty = 1,
				towerLevel = 1,
				missionUid = muid
			}, 
			false
		);
	}

	/// <summary>
	/// The pushed model has this scene's type and carries a pre-battle model with openSecond set
	/// and the chosen difficulty, which is the shape Start reopens as a popup.
	/// </summary>
	private void OnEditDeck (MissionDM mission, int difficulty)
	{
		var preBattleModel = PopupDataModel.PreBattle (model.worldDM, mission, difficulty, openSecond: true);

		SceneTransitionManager.PushToScene (SceneRegistry.ChampionSelectorScene, new StageSelectionController.Model () {
			worldDM = model.worldDM,
			preBattleModel = preBattleModel
		});
	}

	public void OnInfoButton()
	{
		PopupManager.ShowPopup (
			PopupDataModel.StageSelection (model.worldDM, SceneRegistry.StageSelectionInfoPopupScene)
		);
	}

	public void OnObjectivesButton()
	{
		PopupManager.ShowPopup(PopupDataModel.StageSelection(model.worldDM, SceneRegistry.PlanetAchievementPopUpScene));
	}

    /// <summary>
    /// Steps of the rateThisApp group are scanned in enumeration order, counting completed ones as
    /// tries. It gives up if the step matching the last played mission is already completed or if
    /// the count reaches maxRateThisAppIntents. For example, with a limit of 3 and 2 completed
    /// steps it still shows, but without an ask-later action; with a limit of 0 it never shows.
    /// </summary>
    private void TryShowRateAppPopUp(MissionProgress lastMissionPlayed, string missionUId)
    {
        if (lastMissionPlayed == null)
        { 
            return;
        }

        if (ClientDataModel.current.dynamicTutorialsDM == null)
        {
            return;
        }

        int maxTried = ClientDataModel.current.generalConfigDM.maxRateThisAppIntents;

        List<DynamicTutorialsDM> rateThisAppSteps = ClientDataModel.current.dynamicTutorialsDM
            .Where(w => !string.IsNullOrEmpty(w.Value.groupKey) && w.Value.groupKey.Equals("rateThisApp"))
            .Select(s => s.Value).ToList();

        int totalTries = 0;
        bool shouldShow = false;
        DynamicTutorialsDM currentStep = null;

        // currentStep keeps the last matching step met so far; the limit is checked after every
        // step, so reaching it stops even after an earlier match.
        foreach (DynamicTutorialsDM dt in rateThisAppSteps)
        {
            // Verify if the current lastMissionPlayed is contained in any rate this app step
            if((!string.IsNullOrEmpty(dt.lightside_missionId) 
                && dt.lightside_missionId.Equals(lastMissionPlayed.id))
                || (!string.IsNullOrEmpty(dt.darkside_missionId) 
                && dt.darkside_missionId.Equals(lastMissionPlayed.id)))
            {
                shouldShow = true;
                currentStep = dt;
            }

            if (DynamicTutorialsState.instance.isStepCompleted(dt.id))
            {
                totalTries = totalTries + 1;
                // If we find the current step then finish the loop since we already have all the information
                if (currentStep != null && currentStep.id == dt.id)
                {
                    return;
                }
            }

            if (totalTries == maxTried)
            {
                return;
            }
        }

        // If the current lastMissionPlayed is not contained in any rate this app step then don't show
        if (!shouldShow)
        {
            return;
        }

        // One try short of the limit, askLaterAction stays null.
        bool isLastTry = totalTries == maxTried - 1;
        Action askLaterAction = isLastTry ? null : new Action(() => {
            /*
            This reporting is defined here because this screen it's like a shortcut,
            so we don't have to wait until the player actually closes the popup to track that event,
            we just listen to the homes button as soon as he clicks on "ask me later" button and
            we sent the report immediately.
            */
            Singleton<SessionManager>.instance.MarkTutorialAsViewed(
                new string[] { currentStep.id }, delegate (DefaultResponse response) { });

            Reporting.RateUsEvent(ReportingUtils.RateUsType.ASKLATER, lastMissionPlayed.id, missionUId);
        });

        // The store link is chosen by comparing clientOS with the ClientOS names, and any other
        // value leaves it empty.
        string urlAction = string.Empty;
        if (AppConfig.clientOS == ClientOS.google.ToString())
        {
            urlAction = ClientDataModel.current.generalConfigDM.androidStoreUrl;
        }
        else if (AppConfig.clientOS == ClientOS.apple.ToString())
        {
            urlAction = ClientDataModel.current.generalConfigDM.iosStoreUrl;
        }
        else if (AppConfig.clientOS == ClientOS.amazon.ToString())
        {
            urlAction = ClientDataModel.current.generalConfigDM.amazonStoreUrl;
        }

        // Yes and no mark every rateThisApp step as viewed, while ask-later marks only the
        // matching step, and yes also opens the store link. The popup image comes from the first
        // popup entry of the matching step.
        PopupManager.ShowPopup(PopupDataModel.NoOtherYes(
            AppLocalization.instance.Get("UI_RateAppPopUpTitle"),
            null,
            delegate ()
            {
                DynamicTutorialsState.instance.MarkAllStepsAsViewed(rateThisAppSteps);
                UnityEngine.Application.OpenURL(urlAction);

                Reporting.RateUsEvent(ReportingUtils.RateUsType.YES, lastMissionPlayed.id, missionUId);
            },
            delegate () 
            {
                DynamicTutorialsState.instance.MarkAllStepsAsViewed(rateThisAppSteps);

                Reporting.RateUsEvent(ReportingUtils.RateUsType.NO, lastMissionPlayed.id, missionUId);
            },
            AppLocalization.instance.Get("UI_RateAppAskMeLaterButton"),
            askLaterAction,
            new AssetDM(currentStep.id, currentStep.popups[0].bundleId, currentStep.popups[0].assetName),
            lastMissionPlayed.forceSide,
            SceneRegistry.RateThisAppPopUpScene
            )
        );
    }

    /// <summary>
    /// The popup's confirm callback is MigrationTutorialController.GoToNextScene.
    /// </summary>
    private void EndMigrationTutorial()
    {
        string title = AppLocalization.instance.Get("MigrationEnd_Title");
        string message = AppLocalization.instance.Get("MigrationEnd_Message");

        PopupManager.ShowPopup(
            PopupDataModel.Ok(title, message, MigrationTutorialController.GoToNextScene, SceneRegistry.GenericPopUpScene));
    }
}
