/// <summary>
/// Ask and send pu controller.
/// </summary>
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common.Singleton;
using Facebook;
using LeaderBoards;
using UnityEngine;

/// <summary>
/// Lists the player's Facebook friends who play the game, for an energy send or ask request. Start
/// queues Initialize for the online-ready state; it sets the texts and starts a coroutine that
/// waits for friend access, fetches the friends, builds the selection map and fills the scrollable
/// table. Row controllers report checkbox changes back through ChangeSelectedUser. OnSendAppRequest
/// sends a custom Facebook app request, falls back to a simple one on error, and then tells the
/// game server which users were asked or sent energy.
/// </summary>
public class AskAndSendLivesPopUpController : PopupController
{
    /// <summary>
    /// Flags enum; All is -1, which has every bit set, so it contains Energy and any other flag.
    /// </summary>
    [System.FlagsAttribute]
    public enum ItemType
    {
        None = 0,

        Energy = 1 << 0,

        All = -1,
    }
    
    public enum RequestActionType
    {
        Send,
        Ask
    }

    // UI
    public ScrollableList table;
    public UIInput inputSearchText;
    public UIButton sendRequestButton;
    public UILabel sendRequestLabel;
    public UIButton selectAllButton;
    public UILabel selectedCounter;
    public UIButton addMoreFriends;

    public bool testingFromEditor;

    /// <summary>
    /// Default request text; SendAskAppRequestCoroutine sets objectId, actionType, selector title,
    /// message and destination ids on it before sending.
    /// </summary>
    private FacebookManager.FacebookAppRequestMsg messageTemplate = new FacebookManager.FacebookAppRequestMsg()
    {
        friendSelectorTitle = string.Empty,
        msg = "This is an app request sent by star wars tower defense game",
        actionType = OGActionType.Send,
        customData = "{\"nextScene\": \"UserInbox\"}",
        objectId = string.Empty
    };

    /// <summary>
    /// Friends shown per table row, read from the row prefab's slot count in Awake; stays 1 when
    /// the prefab has no slot list. Every row-count and slot-index calculation divides or
    /// multiplies by it.
    /// </summary>
    private int itemsPerObject = 1;

    /// <summary>
    /// Selection per Facebook id for every fetched friend, not only the filtered ones, so choices
    /// survive a search; rows read it when configured and checkbox changes write it.
    /// </summary>
    private Dictionary<string, bool> usersToSendState;
    /// <summary>
    /// Flips on each SelectAllUsers call, so calls alternate between selecting and deselecting.
    /// </summary>
    private bool allUsersSelected;

    /// <summary>
    /// friends holds the full server list; tmpFriendList is the search-filtered view that the table
    /// rows index into.
    /// </summary>
    private FriendData[] friends = null;
    private FriendData[] tmpFriendList = null;

    private Model popUpModel;
    /// <summary>
    /// Rebuilt by UpdateSelectedUsers; stays null until the first selection change, and sending
    /// returns early while it is null or empty.
    /// </summary>
    private List<string> idsToSend;

    public class Model : PopupDataModel
    {
        public RequestActionType actionType;
        public ItemType itemType;
    }

    public Camera authorizeCamera;
    protected override void Awake()
    {
		base.Awake ();

        // Incremented here and decremented in OnDestroy, so the counter tracks open instances of
        // this popup.
        PopupManager.popupIdCounter++;
        sendRequestButton.isEnabled = false;
        selectAllButton.isEnabled = false;
        // Draws the friends list above the popup, and the authorize camera above the list.
        table.camera.depth = camera.depth + 1f;
        authorizeCamera.depth = table.camera.depth + 1f;

        var component = table.listItemPrefab.GetComponent<SelectableUserItemController>();
        if (component != null && component.items != null)
        {
            this.itemsPerObject = component.items.Count;
        }
    }

    protected override void Start()
    {
        Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);

        if (model == null && Application.isEditor)
        {
            Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.BootReady, Singleton<InitializationManager>.instance.GoOnline);
        }
    }

    private void Initialize()
    {
        popUpModel = model as Model;
        // Editor testing replaces any given model with an Ask request for all items, and also
        // skips the Facebook access and login checks in the coroutine.
        if (testingFromEditor)
        {
            popUpModel = new Model();
            popUpModel.actionType = RequestActionType.Ask;
            popUpModel.itemType = ItemType.All;
        }

        if (popUpModel.actionType == RequestActionType.Ask)
        {
            title.text = Singleton<AppLocalization>.instance.Get("UI_AppRequest_Ask_Title");
            sendRequestLabel.text = Singleton<AppLocalization>.instance.Get("UI_AppRequest_AskForItem");
        }
        else if (popUpModel.actionType == RequestActionType.Send)
        {
            title.text = Singleton<AppLocalization>.instance.Get("UI_AppRequest_Send_Title");
            sendRequestLabel.text = Singleton<AppLocalization>.instance.Get("UI_AppRequest_SendRequest");
        }

        StartCoroutine(InitializationCoroutine());
    }

    private IEnumerator InitializationCoroutine()
    {
        var user = Singleton<UserProfileManager>.instance.userProfile;
        // Polls once per frame until the profile has Facebook friends access.
        while (!testingFromEditor && !user.HasFacebookFriendsAccess)
        {
            yield return null;
        }

        Log.Debug("Seeing friends for user: {0}", Singleton<UserProfileManager>.instance.userProfile.basicUserData._id);

        var isLoggedWithFacebook = Singleton<UserProfileManager>.instance.userProfile.IsLoggedWithFacebook;
        if(!testingFromEditor && !isLoggedWithFacebook)
        {
            Log.Warning("This user isn't logged in with facebook. Unable get facebook friends!");
            yield break;
        }

        var socialData = Singleton<UserProfileManager>.instance.userProfile.socialData;

        var requestReady = false;
        var accessToken = socialData != null ? socialData.facebookAccessToken : string.Empty;
        // Ask queries friends with the accepts-energy-request action, Send with the
        // accepts-energy-gift action.
        var action = popUpModel.actionType == RequestActionType.Ask ? SocialRequestAction.acceptsEnergyRequestOfFacebookFriends : SocialRequestAction.acceptsEnergyGiftOfFacebookFriends;
        // The callback sets requestReady on success and on error alike, so the wait below ends
        // once it runs; on error friends stays null and the empty-list branch follows.
        Singleton<SessionManager>.instance.GetFacebookPlayingFriends(accessToken, action, (error, response) =>
        {
            if(response != null)
            {
                friends = response.payload;
            }
            else if(error != null)
            {
                Log.Warning("Error: {0}", error.message);
            }
            requestReady = true;
        });

        while (!requestReady)
        {
            yield return null;
        }

        if (friends == null || friends.Length == 0)
        {
            Log.Debug("This user [{0}] has no friends in it's facebook account", Singleton<UserProfileManager>.instance.userProfile.basicUserData._id);
            // With no friends, the invite button appears and the list stops taking input through
            // its collider.
            addMoreFriends.gameObject.SetActive(true);
            table.collider.enabled = false;
            yield break;
        }

        addMoreFriends.gameObject.SetActive(false);
        usersToSendState = new Dictionary<string, bool>();
        for (var i = 0; i < friends.Length; i++)
        {
            // Every friend starts unselected; Dictionary.Add throws if two friends share an fbId.
            usersToSendState.Add(friends[i].fbId, false);
        }

        tmpFriendList = friends;

        UpdateSelectAllButtons();

        table.SetConfigureInstanceDelegate(ConfigureInstance);

        // Row count is Length / itemsPerObject + Length % itemsPerObject. For example, 7 friends
        // at 2 per row gives 3 + 1 = 4 rows, which hold slots 0..7, and ConfigureInstance hides
        // slot 7.
        table.ReloadData(tmpFriendList.Length / itemsPerObject + tmpFriendList.Length % itemsPerObject);

        table.GotoTop();
    }

    public void GetUserFriendsPermission()
    {
        Singleton<FacebookManager>.instance.GetPermission((newToken) =>
        {
        });
    }

    private void UpdateSelectAllButtons()
    {
        var enableButton = CanSelectFriends();
        selectAllButton.isEnabled = enableButton;
    }

    /// <summary>
    /// True when at least one friend is past the resend cooldown. lastTimeTs 0 means never sent;
    /// otherwise lastTimeTs + facebookResendDelayTime must be before server time, e.g. 1000 + 3600
    /// = 4600 &lt; 4700. The empty check uses the filtered list, but the loop scans the full
    /// friends list.
    /// </summary>
    private bool CanSelectFriends()
    {
        if (tmpFriendList == null || tmpFriendList.Length == 0)
        {
            return false;
        }

        var actualTime = TimeUtility.ServerTs;
        foreach (var f in friends)
        {
            // we need to have one friend active at least to enable this button
            if (f.lastTimeTs == 0 || f.lastTimeTs + ClientDataModel.current.generalConfigDM.facebookResendDelayTime < actualTime)
            {
                return true;
            }
        }

        return false;
    }
    
    public void OnInputSearchTextChanged()
    {
        if (!Singleton<UserProfileManager>.instance.userProfile.IsLoggedWithFacebook)
            return;
        
        // this == null uses Unity's overloaded equality, which is true once the component is
        // destroyed.
        if (this == null || friends == null || table == null)
        {
            Log.Debug("There is no friends data. unable to search for friends ...");
            return;
        }

        var textFilter = inputSearchText != null ? inputSearchText.value : string.Empty;
        // Both the filter and each name are lowercased, giving a case-insensitive substring match;
        // friends with no name never match.
        textFilter = textFilter.ToLower();

        Log.Debug("NewText: {0}", textFilter);
        // Filter the main list and assign to the oficial list
        if (string.IsNullOrEmpty(textFilter.Trim()))
        {
            // A blank or whitespace-only filter restores the full list.
            tmpFriendList = friends;
        }
        else
        {
            tmpFriendList = friends.Where(w => w.name == null ? false : w.name.ToLower().Contains(textFilter)).ToArray();
        }

        table.ReloadData(tmpFriendList.Length / itemsPerObject + tmpFriendList.Length % itemsPerObject);
        table.GotoTop();

        // Reevaluated here because the select-all button state depends on the filtered list being
        // non-empty.
        UpdateSelectAllButtons();
    }

    /// <summary>
    /// Fills the row at position pos with friends pos*itemsPerObject up to
    /// pos*itemsPerObject+itemsPerObject-1; at 2 per row, row 2 shows friends 4 and 5. Slots past
    /// the end of the list are hidden. pos + 1 becomes each slot's toggle group, and both callbacks
    /// are reassigned on every call.
    /// </summary>
    private void ConfigureInstance(Transform t, int pos)
    {
        SelectableUserItemController controller = t.GetComponent<SelectableUserItemController>();

        for (int j = 0; j < itemsPerObject; j++)
        {
            int fullPos = pos * itemsPerObject + j;
            if (fullPos < tmpFriendList.Length)
            {
                controller.SetActive(j, true);
                // The lookup finds every shown friend, since usersToSendState was keyed with every
                // fetched fbId and the filtered list is a subset of that list.
                controller.Configure(pos + 1, j, tmpFriendList[fullPos], popUpModel.itemType, usersToSendState[tmpFriendList[fullPos].fbId]);
            }
            else
            {
                controller.SetActive(j, false);
            }
        }
        controller.onCheckCallBack = this.ChangeSelectedUser;
        controller.onEndTimerCallback = this.UpdateSelectAllButtons;
    }

    private void ChangeSelectedUser(string fbId, bool isEnergySelected)
    {
        this.usersToSendState[fbId] = isEnergySelected;

        this.UpdateSelectedUsers();
    }

    /// <summary>
    /// Rebuilds the whole id list from the map on every change; the send button is enabled only
    /// while at least one friend is selected.
    /// </summary>
    private void UpdateSelectedUsers()
    {
        idsToSend = new List<string>();
        usersToSendState.Where(w => w.Value == true).ToList().ForEach(item => idsToSend.Add(item.Key));

        sendRequestButton.isEnabled = idsToSend.Count > 0;
    }

    /// <summary>
    /// Applies to the filtered list only and skips friends still in the resend cooldown, using the
    /// same test as CanSelectFriends. The reload redraws the rows so their checkboxes show the new
    /// state.
    /// </summary>
    public void SelectAllUsers()
    {
        if (tmpFriendList.Length == 0)
        {
            return;
        }

        var userSelected = !allUsersSelected;

        var actualTs = TimeUtility.ServerTs;
        for (int i = 0; i < tmpFriendList.Length; i++)
        {
            if (tmpFriendList[i].lastTimeTs == 0 || tmpFriendList[i].lastTimeTs + ClientDataModel.current.generalConfigDM.facebookResendDelayTime < actualTs)
            {
                usersToSendState[tmpFriendList[i].fbId] = userSelected;
            }
        }

        this.UpdateSelectedUsers();

        table.ReloadData(tmpFriendList.Length / itemsPerObject + tmpFriendList.Length % itemsPerObject);

        allUsersSelected = !allUsersSelected;
    }

    public void OnSendAppRequest()
    {
        StartCoroutine(OnSendAskAppRequestCoroutine());
    }

    private IEnumerator OnSendAskAppRequestCoroutine()
    {
        yield return StartCoroutine(SendAskAppRequestCoroutine());
    }

    private IEnumerator SendAskAppRequestCoroutine()
    {
        if (idsToSend == null || idsToSend.Count == 0)
        {
            yield break;
        }
        
        var sendAskMessage = messageTemplate;
        // HandleAppRequestCoroutine compares objectId with this same configured value to decide
        // which server call to make.
        sendAskMessage.objectId = ClientDataModel.current.generalConfigDM.energyAndReinforcementsFbObjectId.ToString();
        
        if (popUpModel.actionType == RequestActionType.Send)
        {
            sendAskMessage.actionType = OGActionType.Send;
            sendAskMessage.friendSelectorTitle = Singleton<AppLocalization>.instance.Get("UI_AppRequest_Send_Title");
            sendAskMessage.msg = Singleton<AppLocalization>.instance.Get("UI_AppRequest_Send_Msg");
        }
        else if (popUpModel.actionType == RequestActionType.Ask)
        {
            sendAskMessage.actionType = OGActionType.AskFor;
            sendAskMessage.friendSelectorTitle = Singleton<AppLocalization>.instance.Get("UI_AppRequest_Ask_Title");
            sendAskMessage.msg = Singleton<AppLocalization>.instance.Get("UI_AppRequest_Ask_Msg");
        }

        sendAskMessage.destinationIds = idsToSend.ToArray();

        yield return StartCoroutine(SendAppRequestWithObjectIdCoroutine(sendAskMessage));
    }

    /// <summary>
    /// If not logged in with Facebook, syncs the account first and stops on failure. Then it sends
    /// the custom request. Error code 4201 is treated as a user cancel and ends quietly, and any
    /// other error retries with a simple request. A success with at least one recipient goes on to
    /// server handling, while a success with no recipients does nothing.
    /// </summary>
    private IEnumerator SendAppRequestWithObjectIdCoroutine(FacebookManager.FacebookAppRequestMsg msg)
    {
        if (!Singleton<UserProfileManager>.instance.userProfile.IsLoggedWithFacebook)
        {
            var syncResult = Singleton<FacebookManager>.instance.SyncSocialAccount(true);
            yield return StartCoroutine(syncResult.WaitForCompletition());

            if (syncResult.error || !FB.IsLoggedIn)
            {
                Log.Warning("User doesn't have facebook account, unable to continue");
                yield break;
            }
        }

        var asyncTask = Singleton<FacebookManager>.instance.SendCustomAppRequest(msg);
        yield return StartCoroutine(asyncTask.WaitForCompletition());

        if (asyncTask.error)
        {
            if (asyncTask.value != null && asyncTask.value.facebookGraphError.code == 4201)
            {
                Log.Debug("User canceled facebook app request!. Not doing nothing!");
                yield break;
            }

            // report error
            Log.Warning("Error while sending custom appRequest\nErrorStatus: {0} -> Details: Text -> {1}", asyncTask.value.facebookGraphError.code, asyncTask.value.facebookGraphError.message);

            Log.Debug("Trying using simple app request ...");
            // send simple requests then
            yield return StartCoroutine(SimpleAppRequestSendCoroutine(msg));
        }
        else if (asyncTask.value != null && asyncTask.value.usersIds != null && asyncTask.value.usersIds.Length > 0)
        {
            yield return StartCoroutine(HandleAppRequestCoroutine(msg, asyncTask.value));

            Log.Debug("Custom app request sent!");
        }
    }

    /// <summary>
    /// Same login step as the custom path; on success the invite is reported before server
    /// handling, and errors other than 4201 are only logged.
    /// </summary>
    private IEnumerator SimpleAppRequestSendCoroutine(FacebookManager.FacebookAppRequestMsg msg)
    {
        if (!Singleton<UserProfileManager>.instance.userProfile.IsLoggedWithFacebook)
        {
            var syncResult = Singleton<FacebookManager>.instance.SyncSocialAccount(true);
            yield return StartCoroutine(syncResult.WaitForCompletition());

            if (syncResult.error || !FB.IsLoggedIn)
            {
                Log.Warning("User doesn't have facebook account, unable to continue");
                yield break;
            }
        }

        var asyncTask = Singleton<FacebookManager>.instance.SendSimpleAppRequest(msg);
        yield return StartCoroutine(asyncTask.WaitForCompletition());

        if (asyncTask.error)
        {
            if (asyncTask.value != null && asyncTask.value.facebookGraphError.code == 4201)
            {
                Log.Debug("User canceled facebook app request!. Not doing nothing!");
                yield break;
            }

            // report error
            Log.Warning("ErrorStatus: {0} -> Details: Text -> {1}\nInternalErrorData: {2}", asyncTask.value.facebookGraphError.code, asyncTask.value.facebookGraphError.message, asyncTask.value.facebookGraphError.internalErrorData);

        }
        else
        {
            Reporting.FriendInvite(ReportingUtils.FriendInviteScene.REQUEST_ENERGY, asyncTask.value);
            yield return StartCoroutine(HandleAppRequestCoroutine(msg, asyncTask.value));
        }
    }

    /// <summary>
    /// OnRightButton runs first, before the recipient check, so it happens even when handling stops
    /// early. Ask and Send each make one server call when the object id matches the configured one.
    /// The loop below then polls each frame until the callback sets requestDone, which it also does
    /// on error.
    /// </summary>
    private IEnumerator HandleAppRequestCoroutine(FacebookManager.FacebookAppRequestMsg msg, FacebookManager.AppRequestResult requestResult)
    {
        OnRightButton();

        bool requestDone = false;


        if (requestResult.usersIds == null || requestResult.usersIds.Length == 0)
        {
            Log.Warning("Request is null or doesn't have users to process. Unable to handle");
            yield break;
        }

        if (msg.actionType == OGActionType.AskFor)
        {
            // someone sent a ask request to one or more friends
            if (msg.objectId == ClientDataModel.current.generalConfigDM.energyAndReinforcementsFbObjectId.ToString())
            {
                Singleton<SessionManager>.instance.AkkForEnergyRequest(requestResult.usersIds, requestResult.requestId, (error, response) =>
                {
                    if (error == null)
                    {
                        // Reporting runs only when the server call returns no error.
                        Reporting.ItemSend(KnownCurrency.playingEnergy.ToString(), requestResult.usersIds);
                    }

                    requestDone = true;
                });
            }
        }
        else if (msg.actionType == OGActionType.Send)
        {
            if (msg.objectId == ClientDataModel.current.generalConfigDM.energyAndReinforcementsFbObjectId.ToString())
            {
                Singleton<SessionManager>.instance.SocialSendEnergyRequest(requestResult.usersIds, requestResult.requestId, (error, response) =>
                {
                    if (error == null)
                    {
                        Reporting.ItemRequest(KnownCurrency.playingEnergy.ToString(), requestResult.usersIds);
                    }
                    requestDone = true;
                });
            }
        }
        else
        {
            //problem unexpected action type
            Log.Warning("action type not handled: -> {0}", msg.actionType.ToString());
            // Set directly here, since no server callback will run for other action types.
            requestDone = true;
        }

        while(!requestDone)
        {
            yield return null;
        }

        Log.Debug("Request Done!");
    }

    /// <summary>
    /// Pairs with the increment in Awake.
    /// </summary>
    private void OnDestroy() 
    {
        PopupManager.popupIdCounter--;
    }
    public void OnClickInvite()
    {
        Singleton<FacebookManager>.instance.OnFBInvite();
    }
}
