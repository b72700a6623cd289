/*
 * Fills one row of the inbox list from an InboxRecord and reports clicks back to its owner.
 * Configure creates the reward icon child on its first call only. It then sets the selection
 * visuals, starts the icon load, and builds the title from the inbox type and sender name. The
 * message text comes from the reward type, with the champion, currency or relic name looked up in
 * the client data model. A null reward, or a request without a sender name, ends configuration
 * early and leaves earlier texts in place. OnClick flips the row's selection and passes its record
 * to the callback given in Configure.
 */
using System;
using UnityEngine;

public class InboxListItemController : MonoBehaviour
{
    public UILabel fromLabel;
    public UILabel messageLabel;
    public GameObject selectedSprite;
    public GameObject normalBackground;
    public GameObject highlightBackground;
    public UILabel messageSourceLabel;
    
    //A container prefab which contains the icon and based on the reward type
    public RewardIconHandler rewardIconHandlerPrefab;
    
    /// <summary>
    /// Hidden from the inspector; written by Configure and passed back by OnClick.
    /// </summary>
    [HideInInspector]
    public InboxRecord currentInboxRecord;
    
    private Action<InboxRecord> onClickCallBack;
    
    //Local Variables
    
    private bool _selected;

    /// <summary>
    /// Guards the one-time creation of the icon, since Configure can run many times on the same
    /// row.
    /// </summary>
    private bool rewardIconInstantiated;
    private RewardIconHandler rewardIconHandler;
    public Transform rewardIconContainer;

    /// <summary>
    /// The setter keeps three objects in step: true shows selectedSprite and the highlight
    /// background and hides the normal one, false does the reverse.
    /// </summary>
    private bool selected
    {
        get
        {
            return _selected;
        }
        set
        {
            _selected = value;
            selectedSprite.SetActive(value);
            highlightBackground.SetActive(value);
            normalBackground.SetActive(!value);
        }
    }
    
    public void Configure(InboxRecord inboxRecord, bool a_selected, Action<InboxRecord> cb)
    {
        if(!rewardIconInstantiated)
        {
            rewardIconInstantiated = true;
            // The cloned handler is parented under rewardIconContainer and given this row's layer
            // on every child, so it is culled and drawn like the rest of the row.
            rewardIconHandler = Instantiate(rewardIconHandlerPrefab) as RewardIconHandler;
            rewardIconContainer.MakeChild(rewardIconHandler.gameObject.transform);
            rewardIconHandler.gameObject.SetLayerOnAllRecursive(gameObject.layer);
        }
        
        // Selection, record and callback are stored before any early return, so even a row that
        // fails its reward check highlights and reports clicks correctly.
        selected = a_selected;
        currentInboxRecord = inboxRecord;
        onClickCallBack = cb;

        RewardItem reward = inboxRecord.rewardItem;
        if (reward == null)
        {
            Log.Error("InboxListItem is InboxType.REWARD, but rewardItem is null.. {0}", inboxRecord.id);
            return;
        }

        //Invoke Magic and Show the Item Gains to user
        StartCoroutine(rewardIconHandler.SetIcon(reward.rewardType, reward.rewardId, 0));
        
        //Configure texts
        if(inboxRecord.inboxType == InboxType.REWARD)
        {
            if(string.IsNullOrEmpty(inboxRecord.userName))
            {
                fromLabel.text = AppLocalization.instance.Get("Inbox_RewardTitle");
            }
            else
            {
                fromLabel.text = string.Format(AppLocalization.instance.Get("Inbox_RewardFromUser_Title"), inboxRecord.userName);
            }
        }
        else if(inboxRecord.inboxType == InboxType.REQUEST)
        {
            if(string.IsNullOrEmpty(inboxRecord.userName))
            {
                Log.Error("InboxListItem is InboxType.REQUEST, but inboxRecord.name is null.. {0}", inboxRecord.id);
                return;
            }
            fromLabel.text = string.Format(AppLocalization.instance.Get("Inbox_RequestTitle"), inboxRecord.userName);
        }
        
        // Within each case, REWARD gets reward wording and every other type gets request wording
        // with the sender name. The argument order differs per key: a currency reward passes name
        // then amount, a relic reward passes amount then name, and a champion reward passes no
        // amount.
        switch(inboxRecord.rewardItem.rewardType)
        {
            case RewardType.CHAMPION:
                ChampionDM champion;
                if(ClientDataModel.current.championsDM.TryGetValue(reward.rewardId, out champion))
                {
                    if(inboxRecord.inboxType == InboxType.REWARD)
                    {
                        messageLabel.text = string.Format(AppLocalization.instance.Get("Inbox_RewardHero"), champion.name);
                    }
                    else
                    {
                        messageLabel.text = string.Format(AppLocalization.instance.Get("Inbox_RequestHero"), inboxRecord.userName, champion.name);
                    }
                }
                else
                {
                    Log.Error("Could not find hero: {0}", reward.rewardId);
                    // A failed lookup shows literal text but falls through, so the source label
                    // below is still set.
                    messageLabel.text = "ERROR";
                }
                break;
            
            case RewardType.CURRENCY:
                CurrencyDM currency = null;
                if(ClientDataModel.current.currenciesDM.TryGetValue(reward.rewardId, out currency))
                {
                    if (inboxRecord.inboxType == InboxType.REWARD)
                    {
                        messageLabel.text = string.Format(AppLocalization.instance.Get("Inbox_CurrencyReward"), currency.name, reward.rewardAmount);
                    }
                    else
                    {
                        messageLabel.text = string.Format(AppLocalization.instance.Get("Inbox_CurrencyRequest"), inboxRecord.userName, currency.name);
                    }
                }
                else
                {
                    Log.Error("Currency unknown, id {0}", reward.rewardId);
                    messageLabel.text = string.Format("Currency unknown {0}", reward.rewardId);
                }
                break;
            
            case RewardType.RELICS:
                RelicDM relic;
                if (ClientDataModel.current.relicsDM.TryGetValue(reward.rewardId, out relic))
                {
                    if(inboxRecord.inboxType == InboxType.REWARD)
                    {
                        messageLabel.text = string.Format(AppLocalization.instance.Get("Inbox_RewardRelic"), reward.rewardAmount, relic.name);
                    }
                    else
                    {
                        messageLabel.text = string.Format(AppLocalization.instance.Get("Inbox_RequestRelic"), inboxRecord.userName, relic.name);
                    }
                }
                else
                {
                    Log.Error("Could not find relic: {0}", reward.rewardId);
                    messageLabel.text = "ERROR";
                }
                break;
            
            default:
                // Unknown types show the type's name and still reach the source label.
                messageLabel.text = string.Format("unknown reward type {0}", inboxRecord.rewardItem.rewardType);
                break;
        }
        
        // The key ends in the enum name, e.g. source FRIENDS reads "Inbox_source_FRIENDS".
        messageSourceLabel.text = AppLocalization.instance.Get("Inbox_source_" + inboxRecord.messageSource);
    }
    
    private void OnClick()
    {
        // The row toggles its own look, then the owner toggles the record's membership in its
        // selected list. The two agree as long as Configure's a_selected came from that same list.
        selected = !selected;
        onClickCallBack(currentInboxRecord);
    }
}
