/*
 * Describes one popup: its title and message, up to two button labels with their callbacks,
 * dismiss and back-button behaviour, the scene to load and a numeric id. Its static factories
 * build every kind of popup the game shows. The generic layouts all pass through Full, which fills
 * the two-button fields, while Ok, One, CancelOk, NoYes and the error helpers add localized labels
 * with default texts. The other factories return the nested Model types of specific popup
 * controllers, setting the scene and callbacks next to each controller's own fields. The
 * constructor is protected, so instances come only from these factories or from subclasses.
 */
using System;
using UnityEngine;

using BridaFen.Common.Singleton;


public class PopupDataModel
{
    /// <summary>
    /// PopupController copies these into its labels only when they are non-empty; otherwise the
    /// prefab's own text stays.
    /// </summary>
    public string title;
    public string message;

    /// <summary>
    /// An empty or null leftLabel makes PopupController hide the left button and move the right one
    /// to the center; otherwise an empty rightLabel hides the right button instead.
    /// </summary>
    public string leftLabel;
    public string rightLabel;
    /// <summary>
    /// PopupController runs these after the hide animation and after PopupManager.DestroyPopup, so
    /// an action can open another popup; null actions just close the popup.
    /// </summary>
    public Action leftAction;
    public Action rightAction;

    /// <summary>
    /// Shows the dismiss button, and makes back or Escape dismiss the popup before any other rule
    /// is checked.
    /// </summary>
    public bool addDismissButton;
    /// <summary>
    /// When set, back, Escape and overlay taps do nothing in PopupController's handling.
    /// </summary>
    public bool ignoreBackButton;
    /// <summary>
    /// Used only when there is no dismiss button and rightAction is non-null; back then runs the
    /// right action.
    /// </summary>
    public bool backButtonTriggersRightAction;
    
    /// <summary>
    /// Each factory either keeps this default or sets its own scene.
    /// </summary>
    public SceneRegistry scene = SceneRegistry.GenericPopUpScene;
    
    /// <summary>
    /// No factory here sets it; PopupController uses it for camera depth (id + 10) and a position
    /// offset of id * 1000 + 5000 on x so stacked popups don't overlap.
    /// </summary>
    public int id;

    /// <summary>
    /// PopupController ignores overlay taps on popups with this flag, so only a button can close
    /// them.
    /// </summary>
    public bool isFatalNetworkModel;
    public bool _destroy;

    /// <summary>
    /// Set only by HelpPopup.
    /// </summary>
    public bool isHelpPopup;

    protected PopupDataModel() { }


    /// <summary>
    /// The left pair comes before the right pair, and ignoreBackButton comes before scene; id and
    /// isFatalNetworkModel stay at their defaults.
    /// </summary>
    public static PopupDataModel Full( string title, string message, string leftLabel, Action leftAction, string rightLabel, Action rightAction, bool addDismissButton, bool ignoreBackButton, SceneRegistry scene, bool backButtonTriggersRightAction = false )
    {
        return new PopupDataModel {
            title = title,
            message = message,
            leftLabel = leftLabel,
            leftAction = leftAction,
            rightLabel = rightLabel,
            rightAction = rightAction,
            addDismissButton = addDismissButton,
            scene = scene,
            ignoreBackButton = ignoreBackButton,
            backButtonTriggersRightAction = backButtonTriggersRightAction
        };
    }

    /// <summary>
    /// Cancel sits on the left and Ok on the right; with no cancelAction the Cancel button still
    /// shows and only closes the popup.
    /// </summary>
    public static PopupDataModel CancelOk( string title, string message, Action okAction, Action cancelAction = null, SceneRegistry scene = SceneRegistry.GenericPopUpScene )
    {
		return Full( title, message, AppLocalization.instance.Get("UI_Cancel"), cancelAction, AppLocalization.instance.Get("UI_Ok"), okAction, false, false, scene);
    }

    public static PopupDataModel NoYes( string title, string message, Action yesAction, Action noAction = null, SceneRegistry scene = SceneRegistry.GenericPopUpScene)
    {
        // Like CancelOk, but the label lookups also pass English default texts.
        return Full( title, message, AppLocalization.instance.Get("UI_No","NO"), noAction, AppLocalization.instance.Get("UI_Yes","YES"), yesAction, false, false, scene);
    }

    public static PopupDataModel NoOtherYes(string title, string message, Action yesAction, Action noAction, string centerLabel, Action centerAction, AssetDM dynamicContent, ForceSide forceSide, SceneRegistry scene = SceneRegistry.RateThisAppPopUpScene)
    {
        // Returned as a PopupDataModel, so this model type derives from it; the center label is
        // used as given, while No and Yes are localized.
        return new ThreeOptionsPopUpController.Model
        {
            title = title,
            message = message,
            leftAction = noAction,
            leftLabel = AppLocalization.instance.Get("UI_No"),
            rightAction = yesAction,
            rightLabel = AppLocalization.instance.Get("UI_Yes"),
            centerAction = centerAction,
            centerLabel = centerLabel,
            dynamicContent = dynamicContent,
            forceSide = forceSide,
            scene = scene
        };
    }

    public static PopupDataModel One( string title, string message, string buttonLabel, Action buttonAction, SceneRegistry scene = SceneRegistry.GenericPopUpScene)
    {
        // A null left label leaves one centered button, and buttonAction goes into the right slot.
        return Full( title, message, null, null, buttonLabel, buttonAction, false, false, scene, false);
    }

    public static PopupDataModel Ok( string title, string message, SceneRegistry scene = SceneRegistry.GenericPopUpScene )
    {
        // The single OK button only closes the popup, since its action is null.
        return Full( title, message, null, null, AppLocalization.instance.Get("UI_OK","OK"), null, false, false, scene );
    }

    public static PopupDataModel Ok( string title, string message, Action okAction, SceneRegistry scene = SceneRegistry.GenericPopUpScene )
    {
        return Full( title, message, null, null, AppLocalization.instance.Get("UI_OK","OK"), okAction, false, false, scene );
    }
    
    /// <summary>
    /// The dismiss flag sets addDismissButton, so back dismisses instead of pressing OK.
    /// </summary>
    public static PopupDataModel Ok( string title, string message, bool dismiss, SceneRegistry scene = SceneRegistry.GenericPopUpScene )
    {
        return Full( title, message, null, null, AppLocalization.instance.Get("UI_OK","OK"), null, dismiss, false, scene, false);
    }

    public static AskAndSendLivesPopUpController.Model AskAndSendLivesPopUp( 
        AskAndSendLivesPopUpController.RequestActionType actionType,
        AskAndSendLivesPopUpController.ItemType itemType,
        Action afterAction = null,
        Action cancelAction = null )
    {
        return new AskAndSendLivesPopUpController.Model()
        {
            actionType = actionType,
            itemType = itemType,
            scene = SceneRegistry.AskAndSendLivesPopUpScene,
            rightAction = afterAction,
            leftAction = cancelAction
        };
    }

    public static PopupDataModel NetworkError( Action retry )
    {
        string title = AppLocalization.instance.Get("UI_ConnectError_Title","CANNOT CONNECT");
        string message = AppLocalization.instance.Get("UI_ConnectError_FatalRetry","Would you like to try again?");
        string left = AppLocalization.instance.Get("UI_ConnectError_QuitButton","Quit");
        string right = AppLocalization.instance.Get("UI_ConnectError_RetryButton","Retry");

        // Trace of back or Escape in PopupController: there is no dismiss button,
        // backButtonTriggersRightAction is false and the left button is visible, so back runs
        // Quit, not retry.
        PopupDataModel model = Full( title, message, left, QuitUtility.Quit , right, retry, false, false, SceneRegistry.GenericPopUpScene);
        // Marks the popup so overlay taps can't close it and skip the choice.
        model.isFatalNetworkModel = true;

        return model;
    }

    public static PopupDataModel NetworkErrorNonFatal( Action okAction)
    {
        string title = AppLocalization.instance.Get("UI_ConnectError_Title","CANNOT CONNECT");
        string message = AppLocalization.instance.Get("UI_ConnectError_NonFatalRetry","Please try again later.");

        // A plain OK popup, so closing it always runs okAction.
        PopupDataModel model = Ok( title, message, okAction, SceneRegistry.GenericPopUpScene);

        return model;
    }

    public static PopupDataModel NetworkErrorFlood( Action okAction)
    {
        string title = AppLocalization.instance.Get("UI_ConnectErrorFlood_Title","Too many requests");
        string message = AppLocalization.instance.Get("UI_ConnectErrorFlood_Message","Please, try again in a minute.");

        // Same shape as the non-fatal error, with flood-specific texts.
        PopupDataModel model = Ok( title, message, okAction, SceneRegistry.GenericPopUpScene);

        return model;
    }

    public static PopupDataModel EmptyModel( SceneRegistry scene = SceneRegistry.GenericPopUpScene)
    {
        // Null title and message leave the prefab's texts in place, with a single OK button and no
        // action.
        return Ok( null, null, scene );
    }

    /// <summary>
    /// Holds the four strings passed to its constructor.
    /// </summary>
    public class BinaryUpdateRequiredConfig 
    {
        public string title;
        public string message;
        public string button;
        public string url;

        public BinaryUpdateRequiredConfig( string title, string message, string button, string url )
        {
            this.title = title;
            this.message = message;
            this.button = button;
            this.url = url;
        }
    }
   
    public static PopupDataModel BinaryUpdateRequired( string url )
    {
        string title = AppLocalization.instance.Get("UI_UpdateRequired_Title", "Update Required");
        string message = AppLocalization.instance.Get("UI_UpdateRequired_Message", "Update your game now!");
        string button = AppLocalization.instance.Get("UI_UpdateRequired_Button", "Update");

        // One button in the right slot; since the left button is hidden, back also presses it,
        // opening the URL and quitting.
        PopupDataModel model = One( title, message, button,
            () => 
            {
                // The URL is opened before the quit call.
                Application.OpenURL( url );
                QuitUtility.Quit();
            },
            SceneRegistry.GenericPopUpScene
        );

        return model;
    }

    public static PopupDataModel Maintenance( string message )
    {
        string title = AppLocalization.instance.Get("UI_Maintenance_Title","We'll be Right Back");

        // The message is used as given, not localized, and OK quits the application.
        PopupDataModel model = Ok( title, message, new Action(QuitUtility.Quit), SceneRegistry.GenericPopUpScene );
        return model;
    }
    
    public static PopupDataModel CantParticipateEvent()
    {
        string title = AppLocalization.instance.Get("UI_CantParticipateInEventPopup_Title");
        string msg = AppLocalization.instance.Get("UI_CantParticipateInEventPopup_Message");

        // OK has no action and only closes the popup.
        PopupDataModel model = Ok( title, msg, SceneRegistry.GenericPopUpScene );
        return model;
    }

    public static PopupDataModel OutOfSync( Action okAction )
    {
        string title = AppLocalization.instance.Get("UI_OutOfSync_Title","Out of Sync");
        string message = AppLocalization.instance.Get("UI_OutOfSync_Message","Please wait while your account is synchronized.");

        // okAction runs after the popup closes, whichever way it was closed.
        return Ok( title, message, okAction, SceneRegistry.GenericPopUpScene );
    }

    public static PopupDataModel DuplicateSession( )
    {
        string title = AppLocalization.instance.Get("UI_DuplicateSession_Title","Login error");
        string message = AppLocalization.instance.Get("UI_DuplicateSession_Message","Other device has logged in to this account.");

        // Pressing OK or back quits the application.
        PopupDataModel model = Ok( title, message, new Action(QuitUtility.Quit), SceneRegistry.GenericPopUpScene);

        return model;
    }

    public static PopupDataModel Banned( )
    {
        string title = AppLocalization.instance.Get("UI_Banned_Title","Login error");
        string message = AppLocalization.instance.Get("UI_Banned_Message","This account is banned.");
        
        // As with DuplicateSession, every way out of this popup quits.
        PopupDataModel model = Ok( title, message, new Action(QuitUtility.Quit), SceneRegistry.GenericPopUpScene);

        return model;
    }

    public static PopupDataModel HelpPopup( )
    {
        // Sets only the help flag; texts are null and the scene is the generic popup scene.
        return new PopupDataModel {isHelpPopup = true};
    }

    public static PopupDataModel DifficultyUnlockedModel(int difficulty, SceneRegistry scene = SceneRegistry.MiniGameDifficultyUnlockedPopUpScene)
    {
        // No labels are set, so PopupController hides the left button; the message is the
        // localized difficulty name.
        return new PopupDataModel()
        {
            message = MissionUtils.LocalizeDifficulty(difficulty),
            scene = scene
        };
    }

    public static AchievementPopUpController.Model AchievementPopUpModel(AchievementDM ach, SceneRegistry scene = SceneRegistry.AchievementPopUpScene)
    {
        // ach is dereferenced here, so a null achievement throws a NullReferenceException.
        return new AchievementPopUpController.Model()
        {
            title = ach.name,
            message = ach.description,
            achievement = ach,
            scene = scene
        };
    }

    public static PreBattlePopupController.Model PreBattle(WorldDM worldDM, MissionDM missionDM, int difficulty = 0, bool openSecond = false)
    {
        // difficulty defaults to 0 and openSecond to false.
        return new PreBattlePopupController.Model()
            {
                worldDM = worldDM,
                missionDM = missionDM,
                difficulty = difficulty,
                openSecondContainer = openSecond,
                scene = SceneRegistry.PreBattlePopupScene
            };
    }

    public static MiniGameEndingRoulettePopupController.Model RoulettePopupModel(RewardItem[] rewards, Action cb)
    {
        // The callback is stored as leftAction, not rightAction.
        return new MiniGameEndingRoulettePopupController.Model
        {
            rewards = rewards,
            leftAction = cb,
            scene = SceneRegistry.MiniGameEndingRoulettePopupScene
        };
    }

    public static UserProfilePopUpController.Model UserProfilePopUp(string userId, User user, Texture picture = null, SceneRegistry scene = SceneRegistry.UserProfilePopUpScene)
    {
        // picture is optional and may stay null.
        return new UserProfilePopUpController.Model()
            {
                userId = userId,
                user = user,
                picture = picture,
                scene = scene
            };
    }

    public static TowersSceneController.Model TowerDetailPopUp( TowerClass tower, Faction faction, Action onChangeRelics = null, SceneRegistry scene = SceneRegistry.TowerDetailScene )
    {
        // onChangeRelics is optional; the scene defaults to TowerDetailScene.
        return new TowersSceneController.Model()
            {
                currentTower = tower,
                currentFaction = faction,
                onChangeRelics = onChangeRelics,
                scene = scene
            };
    }

    public static WaveDialogPopUpController.Model WaveDialogPopUp(WaveDialogDM dialogDM, Action cb, SceneRegistry scene = SceneRegistry.WaveDialogPopUpScene)
    {
        // The callback is stored as rightAction.
        return new WaveDialogPopUpController.Model ()
        {
            dialogDM = dialogDM,
            rightAction = cb,
            scene = scene,
        };
    }

    public static ConnectWithFacebookPopUpController.Model FBUpSellModel( System.Action rightAction, System.Action leftAction, SceneRegistry prevScene )
    {
        // Empty strings keep the prefab's texts; previousScene records the scene the caller passes
        // in.
        return new ConnectWithFacebookPopUpController.Model ()
        {
            title = string.Empty,
            message = string.Empty,
            leftAction = leftAction,
            rightAction = rightAction,
            previousScene = prevScene,
            scene = SceneRegistry.ConnectWithFacebookPopupScene,
        };
    }

    public static EpBoostPopUpController.Model EpBoostPopUp(string title, string message, EpBoostPopUpController.ModelParams parms, Action rightAction)
    {
        // Always adds the dismiss button, so back dismisses the popup.
        return new EpBoostPopUpController.Model
        {
            title = title,
            message = message, 
            modelParams = parms,
            rightAction = rightAction,
            addDismissButton = true,
            scene = SceneRegistry.EpBoostPopUp
        };
    }

    public static CurrencyPurchasePopupController.Model CurrencyPurchasePopup(OfferCategory offerCategory, int minAmount = 0, Action purchaseCb = null, Action cancelCb = null)
    {
        // Cancel goes to the left action and purchase to the right, both optional; minAmount
        // defaults to 0.
        return new CurrencyPurchasePopupController.Model
        {
            offerCategory = offerCategory,
            minAmount = minAmount,
            leftAction = cancelCb,
            rightAction = purchaseCb,
            scene = SceneRegistry.CurrencyPurchasePopupScene
        };
    }

    public static StorePopupController.Model StorePopup(BaseOfferDM offer, Action<BaseOfferDM, string> purchaseCb, Action timerCb)
    {
        // Purchase goes through its own callback, which takes the offer and a string instead of
        // the right action; the dismiss button is on.
        return new StorePopupController.Model
            {
                offerDM = offer,
                purchaseCb = purchaseCb,
                timerCb = timerCb,
                addDismissButton = true,
                scene = SceneRegistry.StorePopupScene
            };
    }

    public static GachaResultsPopupController.Model GachaResultsPopup(RewardItem[] rewards, StoreOfferDM offer, bool _showAlternateBG, bool _updateHardCurrency, Action _rightAction, GachaResultsPopupController.MissionInfo missionInfo = null)
    {
        // backButtonTriggersRightAction is set, so back runs _rightAction when it is non-null.
        return new GachaResultsPopupController.Model
        {
            rewards = rewards,
            storeOffer = offer,
            scene = SceneRegistry.GachaResultsPopupScene,
            showAlternateBG = _showAlternateBG,
            updateHardCurrency = _updateHardCurrency,
            rightAction = _rightAction,
            backButtonTriggersRightAction = true,
            missionInfo = missionInfo
        };
    }

    public static GachaResultsInfoPopupController.Model GachaResultsInfoPopup(RewardItem rewardItem)
    {
        return new GachaResultsInfoPopupController.Model
        {
            rewardItem = rewardItem,
            scene = SceneRegistry.GachaResultsInfoPopupScene,
        };
    }

    /// <summary>
    /// The callback is stored as the right action, and the dismiss button is always added.
    /// </summary>
    public static PurchaseConfirmationPopupController.Model PurchaseConfirmation(string title, string message, string currencyId, int amount, Action cb, SceneRegistry scene = SceneRegistry.PurchaseConfirmationPopupScene)
    {
        return new PurchaseConfirmationPopupController.Model
        {
            title = title,
            message = message,
            currencyId = currencyId,
            amount = amount,
            rightAction = cb,
            addDismissButton = true,
            scene = scene
        };
    }

    public static RevivePopupController.Model RevivePopup(MissionReviveDM reviveDM, Action leftAction, Action rightAction)
    {
        // ignoreBackButton is set, so back and overlay taps leave this popup open until a button
        // is pressed.
        return new RevivePopupController.Model
        {
            reviveDM = reviveDM,
            ignoreBackButton = true,
            leftAction = leftAction,
            rightAction = rightAction,
            scene = SceneRegistry.RevivePopUpScene
        };
    }

    public static StageSelectionInfoPopupController.Model StageSelection(WorldDM worldDM, SceneRegistry scene)
    {
        // Only the world and the scene are set.
        return new StageSelectionInfoPopupController.Model
        {
            worldDM = worldDM,
            scene = scene
        };
    }

    public static ChampionCollectionDetailsPopUpController.Model ChampionDetails(ChampionCollectionController.Structs.ChampionInfo heroInfo, ChampionCollectionController.Structs.ColorsConfig colorsConfig, Action onCollectionUpdatedCb, bool recentlyUnlocked = false)
    {
        // recentlyUnlocked defaults to false; onCollectionUpdatedCb is stored under
        // onCollectionUpdated.
        return new ChampionCollectionDetailsPopUpController.Model
        {
            currentHero = heroInfo,
            colorsConfig = colorsConfig,
            onCollectionUpdated = onCollectionUpdatedCb,
            recentlyUnlocked = recentlyUnlocked,
            scene = SceneRegistry.ChampionCollectionDetailsPopUpScene
        };
    }

    public static PreBattleLockMissionPopupController.Model PreBattleLock(MissionDM missionDM)
    {
        // Only the mission and a fixed scene are set.
        return new PreBattleLockMissionPopupController.Model
        {
            missionDM = missionDM,
            scene = SceneRegistry.PreBattleLockMissionPopUp
        };
    }

    public static HowToGetItemPopupController.Model HowToGetItem(string itemId, Action cb = null)
    {
        // The optional callback is stored as the right action.
        return new HowToGetItemPopupController.Model
        {
            itemId = itemId,
            rightAction = cb,
            scene = SceneRegistry.HowToGetItemPopupScene
        };
    }

    public static LevelUpPopUpController.Model LevelUpModel(int oldLevel, int newLevel, bool showEnergyAnimation)
    {
        // showEnergyAnimation is stored as showNewEnergyCap.
        return new LevelUpPopUpController.Model
        {
            oldLevel = oldLevel,
            newLevel = newLevel,
            showNewEnergyCap = showEnergyAnimation,
            scene = SceneRegistry.LevelUpPopUpScene
        };
    }

    public static TaskDetailPopupController.Model TaskDetail(TaskDM taskDM, Action<TaskClaimResponse> updateCb, Action onCompleteCb)
    {
        // Adds the dismiss button and stores two callbacks under their own names, leaving left and
        // right actions unset.
        return new TaskDetailPopupController.Model
        {
            taskDM = taskDM,
            addDismissButton = true,
            updateCallback = updateCb,
            onCompleteCallback = onCompleteCb,
            scene = SceneRegistry.TaskDetailPopupScene
        };
    }

    public static UseXpItemsPopUpController.Model UseChampionXpItemsModel(string championDmId, Action onItemUseCb)
    {
        // Sets championDMId and leaves itemType at its default, unlike UsePlayerRankXpItemsModel.
        return new UseXpItemsPopUpController.Model
        {
            championDMId = championDmId,
            onItemUseCb = onItemUseCb,
            scene = SceneRegistry.UseXpItemsPopUpScene
        };
    }

    public static TaskAcceleratorPopupController.Model TaskAccelerator(TaskDM taskDM, Action cb = null)
    {
        // Adds the dismiss button; the optional callback goes to the right action.
        return new TaskAcceleratorPopupController.Model
        {
            taskDM = taskDM,
            addDismissButton = true,
            rightAction = cb,
            scene = SceneRegistry.TaskAcceleratorPopupScene
        };
    }

    public static GachaResultsPopupController.Model TaskResults(RewardItem[] rewards,TaskDM taskDM, Action cb)
    {
        // Uses the same model type and scene as GachaResultsPopup, with taskDM in place of a store
        // offer; back runs cb.
        return new GachaResultsPopupController.Model
        {
            rewards = rewards,
            taskDM = taskDM,
            rightAction = cb,
            scene = SceneRegistry.GachaResultsPopupScene,
            backButtonTriggersRightAction = true
        };
    }

    public static UseXpItemsPopUpController.Model UsePlayerRankXpItemsModel(Action onItemUseCb)
    {
        // Sets itemType to PlayerRank and no champion id.
        return new UseXpItemsPopUpController.Model
        {
            onItemUseCb = onItemUseCb,
            itemType = UseXpItemsPopUpController.ItemType.PlayerRank,
            scene = SceneRegistry.UseXpItemsPopUpScene
        };
    }

    public static TaskChampionRequirementsPopupController.Model TaskChampionRequirements(TaskDM taskDM, int[] reqFlags, Action cb)
    {
        // reqFlags is passed on as given, and cb goes to the right action.
        return new TaskChampionRequirementsPopupController.Model
        {
            taskDM = taskDM,
            reqFlags = reqFlags,
            rightAction = cb,
            scene = SceneRegistry.TaskChampionRequirementsPopupScene
        };
    }
}
