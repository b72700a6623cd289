/*
 * Drives one row of the friend list, which holds one or more friend slots. The popup calls
 * SetActive and Configure for each slot. Configure starts a coroutine that fills the name, the
 * send checkbox and the cooldown timer, then loads the avatar once the slot is active. Checkbox
 * changes reach the popup through onCheckCallBack a frame later, and expired cooldown timers
 * re-enable their checkbox and raise onEndTimerCallback. Timer subscriptions are removed when the
 * row is disabled or destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using LeaderBoards;
using UnityEngine;

public class SelectableUserItemController : MonoBehaviour
{
    /// <summary>
    /// A struct held as a field of ItemData, so it is changed in place through items[i].sendOption;
    /// a copy would keep its own _isActive and saved position.
    /// </summary>
    [Serializable]
    public struct CheckBoxOption
    {
        public AskAndSendLivesPopUpController.ItemType name;
        public GameObject optionContainer;
        public UIToggle optionTogle;
        public GameObject optionEnabledState;
        public GameObject optionDisabledState;

        private bool _isActive;

        private bool defaultPositionSet;
        private Vector3 defaultPosition;

        public bool isSelected { get { return optionTogle.value; } set { optionTogle.value = value; } }
        public bool isActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                // Exactly one of the enabled and disabled state objects is shown.
                optionEnabledState.SetActive(_isActive);
                optionDisabledState.SetActive(!_isActive);
            }
        }

        /// <summary>
        /// The first call saves the current local position; each call then centres x while keeping
        /// the saved y and z. RestorePosition acts only after such a save.
        /// </summary>
        public void MoveToCenter()
        {
            if(!defaultPositionSet)
            {
                defaultPosition = optionContainer.transform.localPosition;
                defaultPositionSet = true;
            }

            optionContainer.transform.localPosition = new Vector3(0f, defaultPosition.y, defaultPosition.z);
        }

        public void RestorePosition()
        {
            if(defaultPositionSet)
            {
                optionContainer.transform.localPosition = defaultPosition;
            }
        }
    }

    [Serializable]
    public class ItemData
    {
        public GameObject root;
        public string userId;
        public string fbId;
        public long lastTimeTs;
        public UILabel userNameLabel;
        public GameObject timerRoot;
        public TimerController timerLabel;
        public UITexture userPicture;
        public CheckBoxOption sendOption;

        /// <summary>
        /// The popup passes the row position plus one, so all slots of a row share one group and
        /// the value is at least 1.
        /// </summary>
        public void SetOptionGroupId(int id)
        {
            sendOption.optionTogle.group = id;
        }
    }
    [SerializeField]
    public List<ItemData> items;

    public System.Action<string, bool> onCheckCallBack;
    public System.Action onEndTimerCallback;

    /// <summary>
    /// Placeholder avatar taken from the first slot's texture in Awake; it is shown until a
    /// download succeeds and kept if it fails.
    /// </summary>
    private Texture defaultPicture;

    void Awake()
    {
        if (items != null && items.Count > 0)
        {
            this.defaultPicture = items[0].userPicture.mainTexture;
        }
    }

    public void Configure(int index, int instanceId, FriendData data, AskAndSendLivesPopUpController.ItemType itemType, bool isEnergySelected)
    {
        StartCoroutine(SetData(index, instanceId, data.userId, data.name, data.fbId, data.pictureUrl, data.lastTimeTs, itemType, isEnergySelected));
    }

    public void SetActive(int instanceId, bool active)
    {
        items[instanceId].root.SetActive(active);
    }
    
    private IEnumerator SetData(int index, int instanceId, string userId, string userName, string fbId, string pictureUrl, long lastTimeTs, AskAndSendLivesPopUpController.ItemType itemType, bool isSelected)
    {
        // An instanceId beyond the slot list makes the coroutine end without doing anything.
        if (items != null && items.Count > instanceId)
        {
            items[instanceId].fbId = fbId;
            items[instanceId].userId = userId;
            items[instanceId].SetOptionGroupId(index);

            // A past send time becomes the end of the resend cooldown: sent at 1000 with a 3600
            // delay gives 4600. Zero, or a time not before server time, stores 0, which SetTimers
            // treats as no cooldown.
            if (lastTimeTs > 0 && lastTimeTs < TimeUtility.ServerTs)
            {
                items[instanceId].lastTimeTs = lastTimeTs + ClientDataModel.current.generalConfigDM.facebookResendDelayTime;
            }
            else
            {
                items[instanceId].lastTimeTs = 0;
            }

            items[instanceId].sendOption.isSelected = isSelected;

            // The label falls back to a userId-based name, then an fbId-based one; with none of
            // the three, the old text stays.
            if (!string.IsNullOrEmpty(userName))
            {
                items[instanceId].userNameLabel.text = userName;
            }
            else if (!string.IsNullOrEmpty(userId))
            {
                items[instanceId].userNameLabel.text = string.Format("noname{0}", userId);
            }
            else if (!string.IsNullOrEmpty(fbId))
            {
                items[instanceId].userNameLabel.text = string.Format("fb_{0}", fbId);
            }

            SetTimers(instanceId);

            // Wait for activation
            while (!items[instanceId].root.activeInHierarchy)
            {
                yield return null;
            }

            // Reached only once the slot is active in the hierarchy, since the loop above polls
            // each frame; the placeholder is shown before the download starts.
            items[instanceId].userPicture.mainTexture = this.defaultPicture;

            // Downloads into the avatars manager, then reads the cached texture; a null result
            // keeps the placeholder.
            yield return StartCoroutine(Singleton<UserAvatarsManager>.instance.DownloadUserPicture(userId, fbId, UserAvatarsManager.PictureSize.BIG, UserAvatarsManager.PictureType.normal));
            Texture picture = UserAvatarsManager.GetUserPicture(userId, fbId);

            if (picture != null)
            {
                items[instanceId].userPicture.mainTexture = picture;
            }
            else
            {
                items[instanceId].userPicture.mainTexture = this.defaultPicture;
            }
        }
    }

    /// <summary>
    /// Handles three cases. No cooldown, or an expired one, enables the checkbox and hides the
    /// timer. A running cooldown disables the checkbox and starts the timer at lastTimeTs.
    /// CheckEndTimers is subscribed only while the timer has no end time, so reconfiguring a slot
    /// with a running timer does not add it twice.
    /// </summary>
    private void SetTimers(int instanceId)
    {
        if (items[instanceId].lastTimeTs > 0)
        {
            var s = TimeUtility.ServerTs;

            if (items[instanceId].lastTimeTs <= s)
            {
                items[instanceId].sendOption.isActive = true;

                items[instanceId].timerRoot.SetActive(false);
            }
            else
            {
                items[instanceId].timerRoot.SetActive(true);
                items[instanceId].sendOption.isActive = false;

                if (items[instanceId].timerLabel.GetEndTime() == 0)
                {
                    items[instanceId].timerLabel.onReachedZero += CheckEndTimers;
                }
                
                items[instanceId].timerLabel.SetEndTime(items[instanceId].lastTimeTs);
            }
        }
        else
        {
            items[instanceId].timerRoot.SetActive(false);
            items[instanceId].sendOption.isActive = true;
        }
    }

    /// <summary>
    /// Runs when any timer reaches zero and scans every slot. Each slot whose cooldown has passed
    /// and whose timer is still shown is re-enabled and unsubscribed. The popup is told once, if
    /// anything changed, so it can reevaluate the select-all button.
    /// </summary>
    private void CheckEndTimers()
    {
        long s = TimeUtility.ServerTs;
        var changed = false;

        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].lastTimeTs != 0 && items[i].lastTimeTs <= s && items[i].timerRoot.activeSelf)
            {
                items[i].timerRoot.SetActive(false);
                items[i].sendOption.isActive = true;

                items[i].timerLabel.onReachedZero -= CheckEndTimers;
                
                changed = true;
            }
        }

        if(changed && onEndTimerCallback != null)
        {
            onEndTimerCallback();
        }
    }

    /// <summary>
    /// Finds the slot whose root is the pressed button's parent, with the last match winning. It
    /// then fetches that user from the server and shows the profile popup with the cached picture.
    /// </summary>
    public void OnUserProfileButton()
    {
        ItemData data = null;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].root == UIButton.current.gameObject.transform.parent.gameObject)
            {
                data = items[i];
            }
        }

        if (data == null)
        {
            Log.Warning("Unable to find known parent for button: {0}", UIButton.current.gameObject.PathName());
            return;
        }

        if (string.IsNullOrEmpty(data.userId))
        {
            Log.Warning("Unable to show user profile, userId not found or empty");
            return;
        }


        Singleton<SessionManager>.instance.GetUser(data.userId, (response) =>
        {
            Texture image = UserAvatarsManager.GetUserPicture(data.userId, null);
            var popup = PopupDataModel.UserProfilePopUp(data.userId, response.payload, image, SceneRegistry.UserProfilePopUpScene);
            PopupManager.ShowPopup(popup);
        });
    }

    public void OnChange()
    {
        // Finds the slot whose toggle raised the current change event.
        ItemData selectedData = items.Find(w => w.sendOption.optionTogle == UIToggle.current);

        StartCoroutine(OnChangeCoroutine(selectedData));
    }

    private IEnumerator OnChangeCoroutine(ItemData selectedData)
    {
        //Hack to force update on inspector data
        yield return null;

        if (onCheckCallBack != null)
        {
            // The popup stores this per fbId and rebuilds its send list.
            onCheckCallBack(selectedData.fbId, selectedData.sendOption.isSelected);
        }
    }

    /// <summary>
    /// Unsubscribes CheckEndTimers from slots whose cooldown is still running and whose timer is
    /// shown; slots without timer objects are skipped.
    /// </summary>
    private void DisableTimers()
    {
        var time = TimeUtility.ServerTs;

        foreach (var data in items ?? new List<ItemData>())
        {
            if(data == null || data.timerRoot == null || data.timerLabel == null)
            {
                continue;
            }

            if(data.lastTimeTs != 0 && data.lastTimeTs >= time && data.timerRoot.activeSelf)
            {
                data.timerLabel.onReachedZero -= CheckEndTimers;
            }
        }
    }

    void OnDestroy()
    {
        DisableTimers();
    }

    void OnDisable()
    {
        DisableTimers();
    }
}
