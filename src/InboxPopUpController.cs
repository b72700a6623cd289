/*
 * Runs the inbox popup. Once online, it forces a fresh inbox fetch behind a loading popup, lists
 * the messages in a scrollable table of InboxListItemController rows, and tracks the player's
 * selection. Accepting, either the selection or all messages, removes the messages from the local
 * list at once and applies currency rewards to the user profile on the client. It then tells the
 * server, except during inbox tutorial steps, refreshes the inbox, and closes when nothing is
 * left. InboxPopUpDM callbacks report the remaining count after an accept and the popup's
 * destruction; the shared popupIdCounter is raised in Awake and lowered in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BridaFen.Common.Singleton;
using Object = UnityEngine.Object;

public class InboxPopUpController : PopupController
{
    public ScrollableList table;
    public UIButton acceptButton;
    public UIButton acceptAllButton;
    public GameObject noMessagesLabel;

    private List<InboxRecord> messages = null;
    private List<InboxRecord> selectedMessages;

    private InboxPopUpDM inboxPopUpDM;

    // Local Variables
    private int loadingPopUpId;
    private int inboxNumber;

    /// <summary>
    /// True only while the tutorial is unfinished and on one of three inbox steps; it blocks the
    /// back button and replaces the server accept call.
    /// </summary>
    private bool IsInTutorial
    {
        get
        {
            if(TutorialState.IsDone)
                return false;
            
            switch(TutorialState.currentStep)
            {
                case TutorialState.Step.MigrationInboxA_Detail:
                case TutorialState.Step.MigrationInboxA_AcceptAll:
                case TutorialState.Step.Inbox_AcceptAll:
                    return true;
                default:
                    return false;
            }
        }
    }
    
    protected override void Awake()
    {
        base.Awake();

        // A camera with greater depth renders later, so the list draws over the popup.
        table.camera.depth = camera.depth + 1;
        PopupManager.popupIdCounter++;
        selectedMessages = new List<InboxRecord>();
        // Both buttons stay off until UpdateUI runs, so nothing can be accepted before messages
        // exist.
        acceptButton.isEnabled = false;
        acceptAllButton.isEnabled = false;
        noMessagesLabel.SetActive(false);
    }
    
    protected override void Start()
    {
        SingletonMonoBehaviour<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);
        
        if (model == null && Application.isEditor)
        {
            // In the editor with no model, the popup brings the app online itself once boot is
            // ready, so the OnlineReady callback registered above can still fire.
            SingletonMonoBehaviour<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.BootReady, SingletonMonoBehaviour<InitializationManager>.instance.GoOnline);
        }
    }
    
    private void Initialize()
    {
        // A model of another type yields null, and every use of inboxPopUpDM checks for that.
        inboxPopUpDM = model as InboxPopUpDM;

        // At this point messages is still null, so accept-all is off and the no-messages label
        // shows until the fetch completes.
        UpdateUI();
        StartCoroutine(InitializeCoroutine());
    }

    private IEnumerator InitializeCoroutine()
    {
        bool ready = false;

        //Lock Screen & Show a loading screen window 
        loadingPopUpId = LoadingPopupManager.ShowLoadingPopup(0f, LoadingParams.Small);

        //Before opening the Inbox, check if something has changed on server, to know if there is no new messages
        Inbox inbox = null;
        SingletonMonoBehaviour<InboxManager>.instance.ForceUpdate((_inbox) =>
        {
            inbox = _inbox;
            ready = true;
        });

        // Polls one frame at a time until the ForceUpdate callback has set ready.
        while (!ready)
        {
            yield return null;
        }

        //have a small transition to the popUp Here only when we want to show it.
        // This transition doesn't play when opening the PopUp
        if(mainPopUpSlider != null)
        {
            mainPopUpSlider.StartShowTransition(false);
        }

        //Unlock Screen & Clear the Loadding window
        LoadingPopupManager.ClearLoadingPopup(loadingPopUpId);

        //Initialize the list For entries
        UpdateInbox(inbox);
    }

    private void UpdateInbox(Inbox inbox)
    {
        if(inbox == null)
        {
            // A null inbox returns before UpdateUI, leaving the button state set in Initialize.
            return;
        }

        if(inbox.messages != null && inbox.messages.Length > 0)
        {
            //Cache the inbox messages in a proper variable
            messages = SingletonMonoBehaviour<InboxManager>.instance.inbox.messages.ToArray().ToList();
            inboxNumber = messages.Count;
            ConfigureTable();
        }
        else
        {
            // With no messages, the table is reloaded with zero rows.
            table.ReloadData(0);
        }

        UpdateUI();
    }
    
    /// <summary>
    /// Accept needs at least one selected message, accept-all needs at least one listed message,
    /// and the no-messages label shows exactly when accept-all is off. After an accept, an empty
    /// list closes the popup through OnLeftButton, which does nothing during the tutorial.
    /// </summary>
    private void UpdateUI(bool afterAcceptButton = false)
    {
        acceptButton.isEnabled = selectedMessages.Count > 0;
        acceptAllButton.isEnabled = messages != null && messages.Count > 0;
        noMessagesLabel.SetActive(!acceptAllButton.isEnabled);

        if(afterAcceptButton)
        {
            if(messages == null || messages.Count == 0)
            {
                OnLeftButton();
            }
        }
    }

    private void ConfigureTable()
    {
        table.SetConfigureInstanceDelegate(ConfigureInstance);
        table.ReloadData(messages.Count);
        table.GotoTop();
    }

    private void ConfigureInstance(Transform t, int pos)
    {
        InboxListItemController item = t.GetComponent<InboxListItemController>();
        // Selection is read from selectedMessages each time a row is configured, so a reused row
        // shows the highlight of the record it now holds.
        item.Configure(messages[pos], selectedMessages.Contains(messages[pos]), SelectInboxRecord);
    }

    private void SelectInboxRecord(InboxRecord record)
    {
        // Toggles membership, matching the row's own toggle in its OnClick.
        if(selectedMessages.Contains(record))
            selectedMessages.Remove(record);
        else
            selectedMessages.Add(record);

        UpdateUI();
    }

    public void OnAcceptSingle()
    {
        StartCoroutine(AcceptMessages(selectedMessages));
    }

    public void OnAcceptAll()
    {
        StartCoroutine(AcceptMessages(messages));
    }

    private IEnumerator AcceptMessages(List<InboxRecord> msgAccepted)
    {
        // messages is null when no inbox with messages was loaded, so accepting then only logs.
        if (messages == null || msgAccepted == null || selectedMessages == null)
        {
            Log.Warning("InboxPopupController. null values");
            yield break;
        }

        //To avoid opening the Inbox and let the currentIndex into the InboxManager, empty the inbox messages
        if(messages.Count == msgAccepted.Count)
        {
            SingletonMonoBehaviour<InboxManager>.instance.inbox.messages = null;
        }
        
        // Computed before removal: 5 messages with 2 accepted reports 3 remaining.
        inboxNumber = (messages.Count-msgAccepted.Count);

        if(inboxPopUpDM != null && inboxPopUpDM.updateCallback != null)
        {
            inboxPopUpDM.updateCallback(inboxNumber);
        }
        
        //Remove the item from the local List, to lead the user think of it is already collected
        List<InboxRecord> acceptedMessages = new List<InboxRecord>(msgAccepted);
        
        // Check items gained from friends, to update badges
        Dictionary<string , int> receivedItems = new Dictionary<string, int>();
        HashSet<string> users = new HashSet<string>();
        // Friend messages are counted per message id. Every accepted entry, null or not, is
        // removed from the shown list.
        acceptedMessages.ForEach(item =>
        {
            if (item != null)
            {
                if (item.messageSource == MessageSource.FRIENDS)
                {
                    if (!receivedItems.ContainsKey(item.id))
                    {
                        receivedItems[item.id] = 0;
                    }
                    receivedItems[item.id] ++;
                }
            }
            
            // Remove from screen messages
            messages.Remove(item);
        });
        table.ReloadData(messages.Count);
        selectedMessages.Clear();
        Reporting.ItemReceive(users.ToArray(), receivedItems);
        
        // Read before Advance, so the later choice of skipping the server uses the step the player
        // was on when accepting.
        bool tutorial = IsInTutorial;
        if(tutorial)
        {
            TutorialState.Advance();
        }
        
        // Snapshot taken before any reward is applied, and only rewards of the KnownCurrency.asc
        // currency are summed, for the cap warning at the end.
        int oldHardCurrency = SingletonMonoBehaviour<UserProfileManager>.instance.userProfile.hardCurrentyAmount;
        int hardCurrencyReceived = 0;
        
        // Update currencies
        foreach(InboxRecord record in acceptedMessages)
        {
            if(record != null &&
                record.rewardItem != null &&
                record.rewardItem.rewardType == RewardType.CURRENCY &&
                record.rewardItem.rewardId == KnownCurrency.asc.ToString())
            {
                hardCurrencyReceived += record.rewardItem.rewardAmount;
            }
            // Applies each reward locally before the server call, so the profile reflects it
            // immediately.
            HandleMessageAccept(record);
        }
        
        //Lock Screen & Show a loading screen window
        loadingPopUpId = LoadingPopupManager.ShowLoadingPopup(0f, LoadingParams.Small);
        
        //Send Recieved Request to Server
        bool ready = false;
        // In the tutorial no request is sent; the profile update event is raised directly and the
        // wait ends at once.
        if(tutorial)
        {
            SingletonMonoBehaviour<UserProfileManager>.instance.OnUpdated(); // just in case this is the only change to the UserProfile
            ready = true;
        }
        else
        {
            // Sends the accepted ids; the callback ends the wait whatever the response holds.
            SingletonMonoBehaviour<SessionManager>.instance.AcceptRequest(
                acceptedMessages.Select(s => s.id).ToArray(),
                (DefaultResponse resp) =>
                {
                    ready = true;
                });
        }
        
        while (!ready)
        {
            yield return null;
        }
        
        //Report To Reporting
        Reporting.ClaimsRewards(acceptedMessages);

        //Request an update
        SingletonMonoBehaviour<InboxManager>.instance.ForceUpdate(null);

        //Unlock Screen & Clear the Loadding window
        LoadingPopupManager.ClearLoadingPopup(loadingPopUpId);

        // Passing true may close the popup if nothing remains.
        UpdateUI(true);

        //Only if something has been received.
        if(hardCurrencyReceived > 0)
        {
            int maxHardCurrency = ClientDataModel.current.generalConfigDM.maxHardCurrency;
            // A max of 0 means no cap. With max 100, old 90 and 20 received, 110 > 100 shows the
            // warning.
            if(maxHardCurrency > 0 && oldHardCurrency + hardCurrencyReceived > maxHardCurrency)
            {
                string title = AppLocalization.instance.Get("MaxGemsWarning_Title");
                string message = string.Format(AppLocalization.instance.Get("MaxGemsWarning_Message"), maxHardCurrency);
                PopupManager.ShowPopup(PopupDataModel.Ok(title, message, SceneRegistry.GenericPopUpScene));
            }
        }
    }
    
    private void HandleMessageAccept(InboxRecord message)
    {
        if(message.rewardItem == null)
            return ;
        RewardItem reward = message.rewardItem;
        // Only REWARD messages with a CURRENCY reward change the profile here; requests, champions
        // and relics change nothing on the client.
        if(message.inboxType == InboxType.REWARD)
        {
            if(reward.rewardType == RewardType.CURRENCY)
            {
                SWTDEventDM eventDM = SingletonMonoBehaviour<SWTDEventManager>.instance.currentEvent;
                
                if(reward.rewardId == "playingEnergy")
                {
                    SingletonMonoBehaviour<UserProfileManager>.instance.userProfile.AddMissionEnergy(reward.rewardAmount);
                }
                else if(reward.rewardId == "softCurrency")
                {
                    SingletonMonoBehaviour<UserProfileManager>.instance.userProfile.AddSoftCurrency(reward.rewardAmount);
                }
                else if(eventDM != null && reward.rewardId == eventDM.free_CurrencyId)
                {
                    SingletonMonoBehaviour<UserProfileManager>.instance.userProfile.AddEventEnergy(reward.rewardAmount);
                }
                else if(reward.rewardId == KnownCurrency.EPBoost.ToString())
                {
                    // MOOT
                }
                else if(reward.rewardId == KnownCurrency.asc.ToString())
                {
                    int hc = SingletonMonoBehaviour<UserProfileManager>.instance.userProfile.hardCurrentyAmount;
                    int max = ClientDataModel.current.generalConfigDM.maxHardCurrency;
                    int add = reward.rewardAmount;
                    // Clamped to the cap when one is set: hc 95, add 10, max 100 gives 100, and
                    // only the difference of 5 is sent to UpdateHardCurrency. With hc already at
                    // 100, nothing is sent.
                    int newAmount = max > 0 ? Mathf.Min(hc + add, max) : hc + add;
                    
                    if(newAmount != hc)
                    {
                        StartCoroutine(SingletonMonoBehaviour<IAPManager>.instance.UpdateHardCurrency(newAmount - hc));
                    }
                }
                else if(!TutorialState.IsDone && ClientDataModel.current.currenciesDM.ContainsKey(reward.rewardId))
                {
                    SingletonMonoBehaviour<UserProfileManager>.instance.userProfile.AddCurrency(reward.rewardId, reward.rewardAmount);
                }
            }
        }
    }
    
    /// <summary>
    /// Also runs when the popup is closed mid-wait, which is why the loading popup is cleared here
    /// too.
    /// </summary>
    private void OnDestroy()
    {
        PopupManager.popupIdCounter--;
        if(inboxPopUpDM != null && inboxPopUpDM.closeCallback != null)
        {
            inboxPopUpDM.closeCallback();
        }
        LoadingPopupManager.ClearLoadingPopup(loadingPopUpId);
    }
    
    public override void OnLeftButton()
    {
        //Disable the LeftButton During Tutorial because it is forced to read the message and it is annoying to exit it by a touch
        if(IsInTutorial)
            return ;
        
        
        base.OnLeftButton();
    }

    /// <summary>
    /// Passed as the popup's model: updateCallback gets the remaining message count after each
    /// accept, and closeCallback runs when the popup is destroyed.
    /// </summary>
    public class InboxPopUpDM : PopupDataModel
    {
        public Action<int> updateCallback;
        public Action closeCallback;
    }
}
