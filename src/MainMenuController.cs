/*
 * Drives the main menu: Start waits until the game reports it is online, then fills the inbox
 * counter, the player rank, the sale artwork and the notification and lock badges. Start also
 * subscribes UpdateInboxCounter to the inbox manager's update event. Button handlers push scenes
 * or open popups, and several of them first advance the scripted tutorial when it is on the
 * matching step. The inbox subscription is shared state: OnInboxButton drops it while the inbox
 * popup is open, the popup's close callback restores it, and OnDestroy removes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using BridaFen.Common;
using BridaFen.Common.Singleton;

/// <summary>
/// This controller manages all of the behaviour contained in the main menu.
/// </summary>
public class MainMenuController : MonoBehaviour 
{
    /// <summary>
    /// Reads the manager's profile on every access instead of caching it.
    /// </summary>
    private UserProfile userProfile
    {
        get
        {
            return Singleton<UserProfileManager>.instance.userProfile;
        }
    }

    const string saleAssetId = "gachaMenuSaleAsset";
    /// <summary>
    /// Step id passed to CheckStepById before the full user profile popup opens.
    /// </summary>
    public const string dynamicTutorialId = "DT_GainPlayerRank";

    public UILabel inboxCounterLabel;
    public UILabel userRankLabel;
    public GameObject championNotification;
    public GameObject storeNotification;
    public GameObject taskNotification;
    public GameObject taskLockIcon;
    public PrefabProxy saleProxy;

    public GameObject taskTutorialNotification;

    IEnumerator Start()
    {
        // Everything below reads the profile, the config or the inbox, so it waits for this. The
        // first counter update gets no inbox, which hides the badge once the tutorial is done; the
        // subscription fills it when the manager reports an update.
        yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());
        this.UpdateInboxCounter();
        Singleton<InboxManager>.instance.OnInboxUpdated += UpdateInboxCounter;
        this.userRankLabel.text = this.userProfile.playerRank.ToString();
        CheckForGachaSaleIcon();

        this.championNotification.SetActive(TutorialState.IsDone && Singleton<UserProfileUtils>.instance.AnyChampionNotification());
        this.storeNotification.SetActive(TutorialState.IsDone && Singleton<UserProfileUtils>.instance.AnyStoreNotification());

        // The task button stays locked until the tutorial is done and the player reaches the
        // configured unlock rank. With an unlock rank of 5, rank 4 is locked and rank 5 is not.
        bool taskLock = !TutorialState.IsDone || userProfile.playerRank < ClientDataModel.current.generalConfigDM.taskUnlockPlayerRank;
        // taskTutCheck is true while the DT_Task step is still pending. When tasks are unlocked,
        // exactly one of the two task notifications shows; while they are locked, neither does.
        bool taskTutCheck = !Singleton<DynamicTutorialsState>.instance.isStepCompleted("DT_Task");

        this.taskLockIcon.SetActive(taskLock);
        this.taskNotification.SetActive(!taskLock && !taskTutCheck);

        this.taskTutorialNotification.SetActive(!taskLock && taskTutCheck);
    }

    /// <summary>
    /// Loads the sale artwork into saleProxy only when the gacha sale feature is enabled. A missing
    /// sale asset logs a warning and leaves the proxy as it was.
    /// </summary>
    void CheckForGachaSaleIcon()
    {
        bool state = false; // default

        if (ClientDataModel.current.IsFeatureEnabled(FeatureType.GACHA_SALE))
        {
            state = true; // forced to true
        }

        if (state)
        {
            AssetScreenDM saleAsset = ClientDataModel.current.generalAssetsDM.TryGetValue(saleAssetId);
            if(saleAsset == null)
            {
                Log.Warning("MainMenuController: Couldn't find sale asset!!!!! {0}", saleAssetId);
                return;
            }
            StartCoroutine(this.saleProxy.ChangeAssetCoroutine(saleAsset.assetName, saleAsset.bundleId));
        }
    }

    /// <summary>
    /// The label's parent object is the badge that is shown or hidden, so without it the method
    /// logs a warning and stops.
    /// </summary>
    void UpdateInboxCounter(Inbox inbox = null)
    {
        if(this.inboxCounterLabel == null || this.inboxCounterLabel.transform == null || this.inboxCounterLabel.transform.parent == null)
        {
            Log.Warning("Null reference in inboxCounterLabel!!!!");
            return;
        }

        GameObject counterContainer = this.inboxCounterLabel.transform.parent.gameObject;
        // During the tutorial the real inbox is ignored. The count comes from the hardcoded
        // tutorial inbox on the inbox steps and from migration inbox A on the migration steps; any
        // other step gives 0, which hides the badge.
        if (!TutorialState.IsDone)
        {
            //tutorial
            int tutInboxCounter = 0;
            switch (TutorialState.currentStep)
            {
                case TutorialState.Step.Inbox_MenuButton:
                case TutorialState.Step.Inbox_AcceptAll:
                    tutInboxCounter = TutorialHardcodeManager.tutorialInbox.messages.Length;
                    break;
                case TutorialState.Step.MigrationStart:
                case TutorialState.Step.MigrationInboxA_MenuButton:
                case TutorialState.Step.MigrationInboxA_Detail:
                case TutorialState.Step.MigrationInboxA_AcceptAll:
                    tutInboxCounter = MigrationTutorialHardcodeManager.tutorialInboxA.messages.Length;
                    break;
            }
            counterContainer.SetActive(tutInboxCounter > 0);
            this.inboxCounterLabel.text = tutInboxCounter.ToString();
            return;
        }

        //normal
        if (inbox != null && inbox.messages != null && inbox.messages.Length > 0)
        {
            counterContainer.SetActive(true);
            // N0 adds group separators, so 1234 messages show as 1,234 in a culture that uses
            // commas.
            this.inboxCounterLabel.text = inbox.messages.Count().ToString("N0");
        }
        else
        {
            counterContainer.SetActive(false);
        }
    }

    public void OnInboxButton()
    {
        if (!TutorialState.IsDone)
        {
            // tutorial
            switch (TutorialState.currentStep)
            {
                case TutorialState.Step.Inbox_MenuButton:
                case TutorialState.Step.MigrationInboxA_MenuButton:
                    TutorialState.Advance();
                    break;
            }
        }
        Reporting.InboxClicked();

        // While the popup is open it reports the count itself. A count of 0 leaves the label
        // unchanged and does not hide the badge.
        System.Action<int> updateCallback = (inboxNumber) =>
        {
            if (inboxNumber > 0)
            {
                this.inboxCounterLabel.text = inboxNumber.ToString("N0");
            }
        };
        System.Action closeCallback = () =>
        {
            Singleton<InboxManager>.instance.OnInboxUpdated += UpdateInboxCounter;
        };

        // Unsubscribing keeps inbox updates from writing the counter while the popup drives it;
        // closeCallback subscribes again when the popup closes.
        Singleton<InboxManager>.instance.OnInboxUpdated -= UpdateInboxCounter;
        InboxPopUpController.InboxPopUpDM model = new InboxPopUpController.InboxPopUpDM()
        {
            scene = SceneRegistry.InboxPopUpScene,
            updateCallback = updateCallback,
            closeCallback = closeCallback
        };

        PopupManager.ShowPopup(model);
    }

    public void OnUserProfileButton()
    {
        // At the migration rank step the tutorial advances and a popup opens with a User that
        // holds only the name. Otherwise OpenUserProfilePopUp is passed as the callback of the
        // dynamic tutorial check.
        if (!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.MigrationPlayerRank_MenuButton)
        {
            TutorialState.Advance();
            UserProfile user = Singleton<UserProfileManager>.instance.userProfile;
            // The picture is passed only when the profile is logged in with the social account;
            // otherwise it is null.
            Texture texture = user.IsLoggedWithFacebook ? user.socialData.userPicture : null;
            User nonFbUser = new User();
            nonFbUser.name = user.basicUserData.name;
            PopupManager.ShowPopup(PopupDataModel.UserProfilePopUp(user.basicUserData._id.ToString(), nonFbUser, texture, SceneRegistry.UserProfilePopUpScene));
        } else {
            Singleton<DynamicTutorialsState>.instance.CheckStepById(MainMenuController.dynamicTutorialId, ForceSide.NONE, new System.Action(() => { OpenUserProfilePopUp();}));
        }
    }

    /// <summary>
    /// Copies the name, decks, hero slots and rank points from the local profile into a User, the
    /// shape the profile popup takes for any player.
    /// </summary>
    void OpenUserProfilePopUp()
    {
        UserProfile user = Singleton<UserProfileManager>.instance.userProfile;
        User nonFbUser = new User();
        nonFbUser.name = user.basicUserData.name;
        nonFbUser.decks = user.decks;
        nonFbUser.heroSlots = user.heroSlots;
        nonFbUser.rankPoints = user.basicUserData.playerRankPoints;
        Texture texture = user.IsLoggedWithFacebook ? user.socialData.userPicture : null;
        PopupManager.ShowPopup(PopupDataModel.UserProfilePopUp(user.basicUserData._id.ToString(), nonFbUser, texture, SceneRegistry.UserProfilePopUpScene));
    }

    public void OnTowersButton()
    {
        SceneTransitionManager.PushToScene(SceneRegistry.TowersScene);
    }

    public void OnEnemiesButton()
    {
        SceneTransitionManager.PushToScene(SceneRegistry.EnemyCollectionScene);
    }

    public void OnInventoryButton()
    {
        SceneTransitionManager.PushToScene(SceneRegistry.InventoryScene);
    }

    public void OnTasksButton()
    {   
        // The rank gate is checked here apart from the lock icon set in Start. A player below the
        // rank gets a popup that names the required rank, and the scene is not opened.
        int requiredRank = ClientDataModel.current.generalConfigDM.taskUnlockPlayerRank;
        if (userProfile.playerRank < requiredRank)
        {
            string title = Singleton<AppLocalization>.instance.Get("TaskSystemLocked_Title");
            string message = string.Format(Singleton<AppLocalization>.instance.Get("TaskSystemLocked_Message"), requiredRank);
            PopupManager.ShowPopup(PopupDataModel.Ok(title, message, SceneRegistry.GenericPopUpScene));
            return;
        }

        // The first entry after the main tutorial switches to the task tutorial step and
        // configures it before the scene is pushed.
        if(TutorialState.IsDone && !Singleton<DynamicTutorialsState>.instance.isStepCompleted("DT_Task"))
        {
            TutorialState.SetTutorialState(TutorialState.Step.TaskTutorialStart);
            TaskTutorialHardcodeManager.ConfigureTask();
        }
		SceneTransitionManager.PushToScene(SceneRegistry.TasksScene);
    }

    public void OnStoreButton()
    {
        // The third PushToScene argument is the negation of tutorialStore, so it is false only at
        // the store tutorial step.
        bool tutorialStore = (!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.Store_MenuButton);
        if(tutorialStore)
        {
            TutorialState.Advance();
        }
        SceneTransitionManager.PushToScene(SceneRegistry.StoreScene, new StoreController.Model(), !tutorialStore);
    }

    public void OnFriensButton()
    {
        // The send-lives popup opens at once for a profile logged in with the social account.
        // Otherwise a sync is requested, and the popup opens only if the sync reports no error and
        // the login is then active.
        Action callback = () => {
            PopupManager.ShowPopup(PopupDataModel.AskAndSendLivesPopUp(AskAndSendLivesPopUpController.RequestActionType.Send, AskAndSendLivesPopUpController.ItemType.Energy));
        };

        UserProfile me = Singleton<UserProfileManager>.instance.userProfile;
        if (me.IsLoggedWithFacebook)
        {
            callback();
            return;
        }
        Singleton<FacebookManager>.instance.SyncSocialAccount(true, (bool error) => {
            if (error || !FB.IsLoggedIn)
                return;
            callback();
        });
    }

    public void OnSettingsButton()
    {
        PopupManager.ShowPopup(PopupDataModel.EmptyModel(SceneRegistry.SettingsPopUpScene));
    }

    public void OnChampionsCollectionButton()
    {
        // Either champion menu step, regular or migration, advances the tutorial; the scene is
        // pushed in every case.
        if (!TutorialState.IsDone)
        {
            //tutorial
            if (TutorialState.currentStep == TutorialState.Step.Champion_MenuButton || TutorialState.currentStep == TutorialState.Step.MigrationChampion_MenuButton)
            {
                TutorialState.Advance();
            }            
        }
        SceneTransitionManager.PushToScene(SceneRegistry.ChampionCollectionScene);
    }
    
    /// <summary>
    /// Balances the subscription made in Start, so the inbox manager stops calling
    /// UpdateInboxCounter on a destroyed menu.
    /// </summary>
    void OnDestroy ()
    {
        Singleton<InboxManager>.instance.OnInboxUpdated -= UpdateInboxCounter;
    }
}
