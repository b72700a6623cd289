/*
 * Shows the cost of a raid refresh and the player's balance in the refresh currency. Start defers
 * Initialize until initialization is online-ready; in the editor with no model it also goes online
 * once boot is ready, so the popup can run on its own. Initialize loads the refresh currency icon
 * into both proxies and fills the cost and balance labels from the mission control variables and
 * the user profile.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class RaidRefreshPopupController : PopupController
{
    public CurrencyProxy currencyProxy1;
    public CurrencyProxy currencyProxy2;
    public UILabel costLabel;
    public UILabel playerAmountLabel;
    
    protected override void Start()
    {
        base.Start();
        InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);

        if (model == null && Application.isEditor)
        {
            InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
        }
    }

    private void Initialize()
    {
        StartCoroutine(currencyProxy1.ChangeAssetCoroutine(ClientDataModel.current.missionsControlVarsDM.missionRaidRefresh_CurrencyId));
        StartCoroutine(currencyProxy2.ChangeAssetCoroutine(ClientDataModel.current.missionsControlVarsDM.missionRaidRefresh_CurrencyId));
        
        costLabel.text = ClientDataModel.current.missionsControlVarsDM.missionRaidRefreshCurrencyAmount.ToString();

        var userProfile = UserProfileManager.instance.userProfile;
        playerAmountLabel.text = userProfile.currencies.TryGetValue(ClientDataModel.current.missionsControlVarsDM.missionRaidRefresh_CurrencyId).ToString();
    }
};
