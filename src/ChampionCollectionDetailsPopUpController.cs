/*
 * Shows one champion's recruitment popup, where the player can hire, promote, raise luck, or open
 * badges, stats and perks. Once the online state is reached, Initialize takes the popup model and
 * Configure works out a ChampionRecruitmentInfo and a CurrentState from the profile's badge count
 * and the champion's rarity. SetUI then passes that info, together with the snapshot in
 * oldHeroRecruitInfo, to every content section. Configure also starts coroutines that wait for the
 * slider to show and then load portraits. Promote and increase-luck responses swap in the new
 * champion instance and run Configure again without a transition.
 */
using BridaFen.Common.Singleton;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class ChampionCollectionDetailsPopUpController : PopupController
{
    /// <summary>
    /// Passed to DynamicTutorialsState when the badges modal is opened, tagged with the hero's
    /// force side.
    /// </summary>
    public const string dynamicTutorialId = "DT_PromoteRarity";

    /// <summary>
    /// Written by Configure at runtime; in edit mode Update reads it every frame to preview that
    /// state in the sections.
    /// </summary>
    public ChampionCollectionController.Structs.CurrentState currentState;
    public ChampionCollectionController.Structs.NotHiredHeroContents notHiredContents;
    public ChampionCollectionController.Structs.NormalContents normalContent;
    public ChampionCollectionController.Structs.HeroStatsContents heroStatsContent;
    public ChampionCollectionController.Structs.ChampionBadgesContents championBadgesContent;
    public ChampionCollectionController.Structs.IncreaseLuckContents increaseLuckContents;
    public ChampionCollectionController.Structs.ViewAllStatsContent viewAllStatsContent;

    public SlidingModalsManager manager;
    public GameObject debugContent;
    /// <summary>
    /// Set in Initialize and read by nearly every handler, so handlers assume Initialize has
    /// already run.
    /// </summary>
    [NonSerialized] public Model popUpModel;
    /// <summary>
    /// Snapshot of the recruitment info from before the last promote or luck increase, passed first
    /// to every SetState so sections can compare old and new values; it stays null until
    /// UpdateHeroInstanceAndConfigure builds one.
    /// </summary>
    private ChampionCollectionController.Structs.ChampionRecruitmentInfo oldHeroRecruitInfo;
    private ChampionCollectionController.Structs.ChampionRecruitmentInfo heroRecruitInfo;
    public PortraitDetailsManager detailsManager;
    public ForceSide currentSide = ForceSide.LIGHT_SIDE;
    public DynamicTutorialButtonController dynamicTutorialButton;

    /// <summary>
    /// True only while the tutorial is unfinished and sits on one of the two champion-unlock steps;
    /// Configure and OnHireButton use it to script a local hire.
    /// </summary>
    private bool IsInTutorial
    {
        get
        {
            if (TutorialState.IsDone)
            {
                return false;
            }
            var step = TutorialState.currentStep;
            switch (step)
            {
            case TutorialState.Step.Champion_Unlock :
            case TutorialState.Step.MigrationChampion_Unlock :
                    return true;

            default:
                return false;
            }
        }
    }

    #region unity events

	/// <summary>
	/// In edit mode, builds an info holding only the inspector state and refreshes every section,
	/// skipping base Update. At runtime, promote-now is enabled only while the badges modal rests
	/// in its default enum state and is not mid-transition.
	/// </summary>
	protected override void Update()
	{
        if(!Application.isPlaying)
        {
            heroRecruitInfo = new ChampionCollectionController.Structs.ChampionRecruitmentInfo
            {
                state = this.currentState,
            };
            this.SetUI();
            return;
        }

        normalContent.SetPromoteNow(championBadgesContent.modal.currentState == default(AnimatedSlideWithOffset.CurrentState) && !championBadgesContent.modal.onTransition);

        base.Update();
	}

	/// <summary>
	/// Returns in edit mode so base.Awake and the layer changes only run in play mode.
	/// </summary>
	protected override void Awake()
    {
        if (!Application.isPlaying)
        {
            return;
        }

        base.Awake();

        if (debugContent != null)
        {
            debugContent.gameObject.SetActive(AppConfig.showDebugButton);
        }
        else
        {
            Log.Error(this, "Debug content is not referenced. It will be shown in all environments");
        }

        // Copies the parent's layer down the whole details hierarchy so it matches the rest of the
        // popup.
        var parent = detailsManager.gameObject.transform.parent.gameObject;
        detailsManager.gameObject.SetLayerOnAllRecursive(parent.layer);

        // The attack and hp up indicators start hidden and only appear through ShowStatsUpEffect.
        this.TurnStatsUpEffectOff();
    }


    protected override void Start()
    {
        if(!Application.isPlaying)
        {
            return;
        }

        // Configure needs profile data, so Initialize waits for OnlineReady. With no model in the
        // editor, the app is also sent online once booted, so the popup can be opened alone for
        // testing.
        InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, this.Initialize);
        if (model == null && Application.isEditor)
        {
            InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
        }

        // Subscribed once here; the handler undoes the luck-button lock that OpenIncreaseLuckModal
        // sets.
        increaseLuckContents.modal.onSliderHidden += this.onIncreaseLuckSliderHidden;
    }

    /// <summary>
    /// Clears the lock and pushes the state back to the stats section so the luck button can show
    /// again.
    /// </summary>
    private void onIncreaseLuckSliderHidden()
    {
        heroStatsContent.luckButtonCannotBeEnabled = false;
        heroStatsContent.SetState(this.oldHeroRecruitInfo, this.heroRecruitInfo);
    }

    #endregion unity events

    /// <summary>
    /// In the editor without a model, builds a placeholder from a random champion definition and
    /// its matching profile instance, if any. With no instance, the popup shows the not-hired
    /// state.
    /// </summary>
    private void Initialize()
    {
        popUpModel = model as Model;
        if (popUpModel == null && Application.isEditor)
        {
            popUpModel = new Model();
            popUpModel.colorsConfig = new ChampionCollectionController.Structs.ColorsConfig();
            var randomChampDm = ClientDataModel.current.championsDM.GetRandomElement();
            var randomChamp = UserProfileManager.instance.userProfile.champions.Values.FirstOrDefault(w => w.championId == randomChampDm.id);
            popUpModel.currentHero = new ChampionCollectionController.Structs.ChampionInfo() { championDM = randomChampDm, championInstance = randomChamp };
            popUpModel.colorsConfig = new ChampionCollectionController.Structs.ColorsConfig { notHiredColor = Color.grey };
        }

        if (popUpModel != null)
        {
            this.Configure();
        }

        dynamicTutorialButton.forceSide = popUpModel.currentHero.championDM.forceSide;
    }

    /// <summary>
    /// Every section gets the same old/current pair in a fixed order. The force side is only
    /// applied when a champion definition is present; the edit-mode info built in Update has none.
    /// </summary>
    public void SetUI()
    {
        if (heroRecruitInfo.colorsConfig != null)
        {
            heroRecruitInfo.colorsConfig.notHiredColor = Color.gray;
        }

        notHiredContents.SetState(this.oldHeroRecruitInfo, this.heroRecruitInfo);
        normalContent.SetState(this.oldHeroRecruitInfo, this.heroRecruitInfo);
        heroStatsContent.SetState(this.oldHeroRecruitInfo, this.heroRecruitInfo);
        championBadgesContent.SetState(this.oldHeroRecruitInfo, this.heroRecruitInfo);
        increaseLuckContents.SetState(this.oldHeroRecruitInfo, this.heroRecruitInfo);

        if (heroRecruitInfo.championInfo != null && heroRecruitInfo.championInfo.championDM != null)
        {
            gameObject.SetForceSide(heroRecruitInfo.championInfo.championDM.forceSide);
        }
    }

    /// <summary>
    /// Stops earlier coroutines first, so downloads or effects started for the previous state
    /// cannot finish on top of the new one. The info is rebuilt from scratch on each call.
    /// </summary>
    private void Configure(bool showTransition = true)
    {
        this.StopAllCoroutines();
        notHiredContents.heroPortraitProxy.StopAllCoroutines();
        championBadgesContent.heroPrefabProxy.StopAllCoroutines();

        var userProfile = UserProfileManager.instance.userProfile;

        heroRecruitInfo = new ChampionCollectionController.Structs.ChampionRecruitmentInfo();
        heroRecruitInfo.championInfo = this.popUpModel.currentHero;
        // The badge count is the profile currency whose id is the champion's badge currency id.
        heroRecruitInfo.currentBadges = userProfile.currencies.TryGetValue(heroRecruitInfo.championInfo.championDM.badge_currencyId);
        // During the unlock tutorial, any existing instance is removed from the profile and
        // cleared. The popup then shows the hire path that OnHireButton scripts.
        if (IsInTutorial && heroRecruitInfo.championInfo.championInstance != null)
        {
            userProfile.champions.Remove(heroRecruitInfo.championInfo.championInstance.id);
            heroRecruitInfo.championInfo.championInstance = null;
        }

        // No instance: requiredBadges is the starting rarity's cost, or -1 if there is none, and
        // the state is ReadyToHire or NotHired. An instance with no next rarity is Full and keeps
        // the default requiredBadges. Otherwise the next rarity's cost is used. For example, a
        // cost of 50 gives ReadyToPromote when isAbleToRecruit is true, else Normal.
        if (heroRecruitInfo.championInfo.championInstance == null)
        {
            var startingRarity = heroRecruitInfo.championInfo.championDM.startingRarityDM;
            heroRecruitInfo.requiredBadges = startingRarity != null ? startingRarity.badgesCost : -1;
            currentState = heroRecruitInfo.isAbleToRecruit ? ChampionCollectionController.Structs.CurrentState.ReadyToHire : ChampionCollectionController.Structs.CurrentState.NotHired;
        }
        else
        {
            var nextRarity = heroRecruitInfo.championInfo.championInstance.nextChampionRarityDM;
            if (nextRarity == null)
            {
                currentState = ChampionCollectionController.Structs.CurrentState.Full;
            }
            else
            {
                heroRecruitInfo.requiredBadges = nextRarity.badgesCost;
                currentState = heroRecruitInfo.isAbleToRecruit ? ChampionCollectionController.Structs.CurrentState.ReadyToPromote : ChampionCollectionController.Structs.CurrentState.Normal;
            }
        }

        // Sections and the download coroutines read the state from here and from currentState, so
        // both must be set before SetUI.
        heroRecruitInfo.state = currentState;

        this.SetUI();

        if(!Application.isPlaying)
        {
            return;
        }

        // showTransition is also passed as isDistinctHero. A reconfigure after promote or luck
        // therefore skips the unlock effect and keeps assets already loaded.
        if(showTransition)
        {
            StartCoroutine(this.ShowRecentlyUnlockedCoroutine());
        }
        StartCoroutine(this.DownloadPortraits(showTransition, popUpModel.colorsConfig.notHiredColor));

        // During the tutorial, the overlay button is disabled so tapping outside the popup cannot
        // close it.
        if(!TutorialState.IsDone)
        {
            var button = mainPopUpSlider.overlay.GetComponent<UIButton>();
            button.enabled = false;
        }
    }

    #region downloads

    /// <summary>
    /// Runs only for a recently unlocked hero with an instance. It waits until the main slider
    /// reaches End, then plays the rarity effect for the current rarity level and the stats-up
    /// effect.
    /// </summary>
    private IEnumerator ShowRecentlyUnlockedCoroutine()
    {
        if(!popUpModel.recentlyUnlocked || popUpModel.currentHero.championInstance == null)
        {
            yield break;
        }

        while(mainPopUpSlider.currentState != AnimatedSlideWithOffset.CurrentState.End)
        {
            yield return null;
        }

        detailsManager.ShowRarityUpgradeEffect(popUpModel.currentHero.championInstance.rarityLevel, null);
        StartCoroutine(this.ShowStatsUpEffect());
	}

	/// <summary>
	/// Waits until the slider is active and showing, then starts the three loaders side by side
	/// without waiting for them.
	/// </summary>
	private IEnumerator DownloadPortraits(bool isDistinctHero, Color notHiredColor)
    {
        yield return StartCoroutine(mainPopUpSlider.WaitToBeActiveAndShowing());

        StartCoroutine(this.DownloadAndSetHeroMetaCropped(isDistinctHero, notHiredColor));
        StartCoroutine(this.DownloadAndSetHeroPortrait(isDistinctHero, notHiredColor));
        StartCoroutine(this.DownloadAndSetHeroIncreaseLuckPortrait());
	}

    /// <summary>
    /// Loads the meta-cropped image only for a new hero, then reapplies its force side. Tapping the
    /// details opens champion info only in hired states, and the icon is tinted by whether an
    /// instance exists.
    /// </summary>
    private IEnumerator DownloadAndSetHeroMetaCropped(bool isDistinctHero, Color notHiredColor)
    {
		if (isDistinctHero)
        {
			yield return StartCoroutine(detailsManager.LoadChampionPortrait(popUpModel.currentHero.championDM, PortraitDetailsManager.ImageType.MetaCropped));
			detailsManager.gameObject.SetForceSide(popUpModel.currentHero.championDM.forceSide);
		}

        var isHired = currentState != ChampionCollectionController.Structs.CurrentState.NotHired && currentState != ChampionCollectionController.Structs.CurrentState.ReadyToHire;
        if(isHired)
        {
		    detailsManager.SetDetails(popUpModel.currentHero, PortraitDetailsManager.ShowOptions.MetaConfig, this.ShowChampionInfo);
        }
        else
        {
            detailsManager.SetDetails(popUpModel.currentHero, PortraitDetailsManager.ShowOptions.MetaConfig, null);
        }

		StartCoroutine(ChampionCollectionSceneController.SetPortraitColor(detailsManager.championIconProxy, popUpModel.currentHero.championInstance != null, notHiredColor));
	}

    /// <summary>
    /// The badge icon for the not-hired view is loaded only in the two unhired states. It is tinted
    /// by isAbleToRecruit. The badges-section portrait starts only after this finishes.
    /// </summary>
    private IEnumerator DownloadAndSetHeroPortrait(bool isDistinctHero, Color notHiredColor)
    {
        if (currentState == ChampionCollectionController.Structs.CurrentState.NotHired || currentState == ChampionCollectionController.Structs.CurrentState.ReadyToHire)
        {
            if (isDistinctHero || championBadgesContent.heroPrefabProxy.Prefab == null)
            {
                yield return StartCoroutine(notHiredContents.heroPortraitProxy.ChangeAssetCoroutine(RewardType.CURRENCY, popUpModel.currentHero.championDM.badge_currencyId));
            }
            yield return StartCoroutine(ChampionCollectionSceneController.SetPortraitColor(notHiredContents.heroPortraitProxy, heroRecruitInfo.isAbleToRecruit, notHiredColor));
        }

        StartCoroutine(this.DownloadAndSetHeroBadgesPortrait(isDistinctHero));
    }

    private IEnumerator DownloadAndSetHeroBadgesPortrait(bool isDistinctHero)
    {
        if (isDistinctHero || championBadgesContent.heroPrefabProxy.Prefab == null)
        {
            yield return StartCoroutine(championBadgesContent.heroPrefabProxy.ChangeAssetCoroutine(RewardType.CURRENCY, popUpModel.currentHero.championDM.badge_currencyId));
        }
    }

    /// <summary>
    /// Loaded only for hired states, on this popup's layer.
    /// </summary>
    private IEnumerator DownloadAndSetHeroIncreaseLuckPortrait()
    {
        if (currentState == ChampionCollectionController.Structs.CurrentState.Normal ||
            currentState == ChampionCollectionController.Structs.CurrentState.ReadyToPromote ||
            currentState == ChampionCollectionController.Structs.CurrentState.Full)
        {
            Log.Debug("Downloading hero increase luck portrait");
            yield return StartCoroutine(increaseLuckContents.heroBadgeProxy.ChangeAssetCoroutine(RewardType.CURRENCY, popUpModel.currentHero.championDM.badge_currencyId,false,gameObject.layer));
        }
    }

    #endregion downloads

    #region UI events

    /// <summary>
    /// Does nothing when the badges modal is already at End. Otherwise every modal is hidden before
    /// it slides in and the dynamic tutorial step is checked.
    /// </summary>
    public void OpenChampionBadgesInfo()
    {
        if (championBadgesContent.modal.currentState == AnimatedSlideWithOffset.CurrentState.End)
        {
            return;
        }
        manager.HideEverythingWithDelay(() =>{
            manager.ShowModal(championBadgesContent.modal, /*isOver*/false);
            DynamicTutorialsState.instance.CheckStepById(dynamicTutorialId, popUpModel.currentHero.championDM.forceSide);

        });
    }

    /// <summary>
    /// Below the unlock rank, an OK popup shows that rank in its body. For example, rank 4 against
    /// an unlock rank of 5 shows the popup and opens nothing.
    /// </summary>
    public void OpenIncreaseLuckModal()
    {
        if (UserProfileManager.instance.userProfile.playerRank < ClientDataModel.current.generalConfigDM.taskUnlockPlayerRank )
        {
            //alert message.
            var title = AppLocalization.instance.Get("increase_luck_unlock_title");
            var body = string.Format(AppLocalization.instance.Get("increase_luck_unlock_body"), ClientDataModel.current.generalConfigDM.taskUnlockPlayerRank);
            PopupManager.ShowPopup(PopupDataModel.Ok(title, body ,SceneRegistry.GenericPopUpScene));
            return;
        }

        if (increaseLuckContents.modal.currentState == AnimatedSlideWithOffset.CurrentState.End)
        {
            return;
        }


        //hide Luck button
        manager.HideEverythingWithDelay(() =>
        {
            manager.ShowModal(increaseLuckContents.modal, /*isOver*/false);
        });

        // Keeps the luck button off until onIncreaseLuckSliderHidden clears the flag.
        heroStatsContent.luckButtonCannotBeEnabled = true;
        heroStatsContent.SetState(this.oldHeroRecruitInfo, this.heroRecruitInfo);
    }

    /// <summary>
    /// Ignored while the tutorial is unfinished, so the scripted flow cannot be left.
    /// </summary>
    public void CloseEverything()
    {
        if (!TutorialState.IsDone)
        {
            return;
        }

        manager.HideEverythingWithDelay(this.OnLeftButton);
    }

    /// <summary>
    /// Back closes an open sub-modal first and only closes the popup when none is active.
    /// </summary>
    public override void OnBackButton()
    {
        if (manager.isAnyModalActive)
        {
            manager.HideActiveModal();
        }
        else
        {
            base.OnBackButton();
        }
    }

    /// <summary>
    /// Needs an existing instance. Achievement popups are suppressed until the rarity effect ends.
    /// Input stays blocked from the response until the effect's callback unblocks it, so nothing
    /// can be tapped mid-animation.
    /// </summary>
    public void OnPromoteButton()
    {
        var oldChamp = popUpModel.currentHero.championInstance;

        var request = new ChampionPromoteRequest { championId = oldChamp.id };
        AchievementUtils.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NONE;

        SessionManager.instance.ChampionPromote(request, response =>
        {
            UICamera.ContinueBlockingInput();
            UICamera.StartBlockingInput();

            if (popUpModel.onCollectionUpdated != null)
            {
                popUpModel.onCollectionUpdated();
			}

            // The promoted champion is looked up again by id from the profile, so the report can
            // compare the old and new instances.
            var newChamp = UserProfileManager.instance.userProfile.champions.Values.Where(c => c.id == oldChamp.id).FirstOrDefault();

			Reporting.HeroPromote(oldChamp, newChamp);

            // Snapshots the old info and reconfigures before the effect plays, so the sections
            // already show the new values.
            UpdateHeroInstanceAndConfigure(oldChamp, newChamp);

            detailsManager.ShowRarityUpgradeEffect(newChamp.rarityLevel, () =>
            {
                UICamera.StopBlockingInput();

                AchievementUtils.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NORMAL;
                AchievementUtils.instance.ShowPopUp();
            });
            StartCoroutine(this.ShowStatsUpEffect());

        });
    }

    /// <summary>
    /// cb hides every modal and then opens the results scene. In the tutorial, the instance is
    /// created locally for the current step, the tutorial advances and no server request is made.
    /// </summary>
    public void OnHireButton()
    {
        Action cb = () =>
        {
            manager.HideEverythingWithDelay(() =>
            {
                ShowGachaResultsScene();
            });
        };

        if (IsInTutorial)
        {
            if (TutorialState.currentStep == TutorialState.Step.Champion_Unlock)
            {
                TutorialHardcodeManager.CreateChampionInstance();
            }
            else if (TutorialState.currentStep == TutorialState.Step.MigrationChampion_Unlock)
            {
                MigrationTutorialHardcodeManager.CreateChampionInstance();
            }
            else
            {
                Log.Error("Wrong tutorial step!!!!");
                return;
            }

            TutorialState.Advance();
            cb();
            return;
        }

        var request = new ChampionHireRequest { championDefId = popUpModel.currentHero.championDM.id };
        SessionManager.instance.ChampionHire(request, response =>
        {
            Reporting.HeroUnlock(popUpModel.currentHero.championDM);
            cb();
        });
    }

    public void ShowChampionInfo()
    {
        OpenGachaResultsScene(wasChampionHired: false);
    }

    public void ShowGachaResultsScene()
    {
        OpenGachaResultsScene(wasChampionHired: true);
    }

    /// <summary>
    /// Closes this popup, then pushes the results scene with a queue holding only this champion,
    /// and this scene as the one to return to.
    /// </summary>
    public void OpenGachaResultsScene(bool wasChampionHired)
    {
        this.OnLeftButton();

        var gachaAnimPopUp = new GachaAnimationController.Model()
        {
            previousScene = SceneRegistry.ChampionCollectionScene,
            championResultsIds = new Queue<string>(),
            wasChampionHired = wasChampionHired,
        };
        gachaAnimPopUp.championResultsIds.Enqueue(popUpModel.currentHero.championDM.id);

        SceneTransitionManager.PushToScene(SceneRegistry.GachaChampionResultsScene, gachaAnimPopUp);
    }

    /// <summary>
    /// Same refresh as promote, but without effects; the luck-increased icon is turned on after
    /// Configure so the reconfigure cannot hide it.
    /// </summary>
    public void OnIncreaseLuckNormalButton()
    {
        var oldChamp = popUpModel.currentHero.championInstance;

        var request = new ChampionIncreaseLuckRequest { championId = popUpModel.currentHero.championInstance.id };

        SessionManager.instance.ChampionIncreaseLuck(request, (response) =>
        {
            if(popUpModel.onCollectionUpdated != null)
            {
                popUpModel.onCollectionUpdated();
            }

            var newChamp = UserProfileManager.instance.userProfile.champions.Values.Where(c => c.id == oldChamp.id).FirstOrDefault();

            Reporting.ChampionIncreaseLuck(oldChamp, newChamp);

            UpdateHeroInstanceAndConfigure(oldChamp, newChamp);
            heroStatsContent.luckIncreasedIcon.SetActive(true);
        });
    }

    /// <summary>
    /// At either perk tutorial step the tutorial advances before the perks scene opens with the
    /// current instance.
    /// </summary>
    public void OnChampionPerksButton()
    {
        if (!TutorialState.IsDone)
        {
            if (TutorialState.currentStep == TutorialState.Step.Champion_Perk1 || TutorialState.currentStep == TutorialState.Step.MigrationChampion_Perk1)
            {
                TutorialState.Advance();
            }
        }

        manager.HideEverythingWithDelay(() =>
                                        {
                                            this.OnLeftButton();

                                            SceneTransitionManager.PushToScene(SceneRegistry.ChampionPerksScene, new ChampionPerksController.Model { championInstance = popUpModel.currentHero.championInstance });
                                        });
    }

    /// <summary>
    /// Shows the stats modal directly, without hiding other modals first.
    /// </summary>
    public void OnViewAllStatsButton()
    {
        viewAllStatsContent.SetState(popUpModel.currentHero.championInstance);
        manager.ShowModal(viewAllStatsContent.modal, /*isOver*/false);
    }

    #endregion UI events

    #region Update Hero

    /// <summary>
    /// Old info is kept only when the current info has an instance. Its colors and badge counts are
    /// copied before Configure replaces heroRecruitInfo.
    /// </summary>
    private void UpdateHeroInstanceAndConfigure(ChampionInstance oldChamp, ChampionInstance newChamp)
    {
        if(heroRecruitInfo != null && heroRecruitInfo.championInfo != null && heroRecruitInfo.championInfo.championInstance != null)
        {
            oldHeroRecruitInfo = new ChampionCollectionController.Structs.ChampionRecruitmentInfo();
            oldHeroRecruitInfo.championInfo = new ChampionCollectionController.Structs.ChampionInfo
            {
                championInstance = oldChamp,
                championDM = oldChamp.championDM,
            };
            oldHeroRecruitInfo.colorsConfig = heroRecruitInfo.colorsConfig;
            oldHeroRecruitInfo.currentBadges = heroRecruitInfo.currentBadges;
            oldHeroRecruitInfo.requiredBadges = heroRecruitInfo.requiredBadges;
        }

        popUpModel.currentHero.championInstance = newChamp;
        this.Configure(/*showTransition*/false);
    }

    #endregion Update Hero

    #region HowToGet button

    public void OnHowToGetButton()
    {
        var badgeId = popUpModel.currentHero.championDM.badge_currencyId;
        PopupManager.ShowPopup(PopupDataModel.HowToGetItem(badgeId, OnDismissButton));
    }

    /// <summary>
    /// Turns both indicators off, waits one frame and turns them on again. They always go through a
    /// fresh activation, even when already active.
    /// </summary>
    private IEnumerator ShowStatsUpEffect()
    {
        this.heroStatsContent.attackUpContainer.SetActive(false);
        this.heroStatsContent.hpUpContainer.SetActive(false);

        yield return null;

        this.heroStatsContent.attackUpContainer.SetActive(true);
        this.heroStatsContent.hpUpContainer.SetActive(true);
    }

    private void TurnStatsUpEffectOff()
    {
        this.heroStatsContent.attackUpContainer.SetActive(false);
        this.heroStatsContent.hpUpContainer.SetActive(false);
    }

    #endregion

    #region ItemUse

    /// <summary>
    /// After items are used, the instance is reloaded from the profile by id, the popup
    /// reconfigures without a transition, and the collection is notified.
    /// </summary>
    public void ShowItemUsePopUp()
    {
        PopupManager.ShowPopup(PopupDataModel.UseChampionXpItemsModel(popUpModel.currentHero.championDM.id, () =>
        {
            popUpModel.currentHero.championInstance = UserProfileManager.instance.userProfile.champions[popUpModel.currentHero.championInstance.id];
            this.Configure(/*showTransition*/ false);
            if (popUpModel.onCollectionUpdated != null)
            {
                popUpModel.onCollectionUpdated();
            }

        }));
    }

    #endregion

    #region Models

    /// <summary>
    /// currentHero drives every section, colorsConfig supplies the not-hired tint,
    /// onCollectionUpdated is optional, and recentlyUnlocked triggers the unlock effect.
    /// </summary>
    public class Model : PopupDataModel
    {
        public ChampionCollectionController.Structs.ChampionInfo currentHero;
        public ChampionCollectionController.Structs.ColorsConfig colorsConfig;
        public Action onCollectionUpdated;
        public bool recentlyUnlocked;
    }

    #endregion Models
}
