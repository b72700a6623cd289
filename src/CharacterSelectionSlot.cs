/*
 * One deck slot that switches between champion, add, locked and event-locked views. Each switch
 * hides all views first and records the state and callbacks. A click on a locked slot offers to
 * buy the next hero slot for hard currency. In any other state the click passes the stored
 * champion, null for add, to the click callback. After the unlock request answers,
 * PurchaseCoroutine reports it, refreshes unlocked slots, deducts the currency and runs the
 * purchase callback so the owner can rebuild its slots.
 */
using System;
using System.Collections;
using UnityEngine;

public class CharacterSelectionSlot : MonoBehaviour
{
    public enum STATE
    {
        NONE,
        LOCK,
        ADD,
        CHAMPION,
        EVENT_LOCK
    }

    /// <summary>
    /// Starts as NONE, so the first PlaceLockedView never takes its early return.
    /// </summary>
    protected STATE actualState = STATE.NONE;

    #region Inspector

    public CharacterSelectionSlotSelectedChampionView selectedChampionView;

    public GameObject addChampionViewGameObject;

    public CharacterSelectionSlotLockedView lockedView;
    public GameObject eventLockViewObject;

    #endregion Inspector

    #region Non Inspector

    private ChampionInstance champion;
    private Action<ChampionInstance> onClickAction;
    private Action onPurchaseAction;

    #endregion Non Inspector

    /// <summary>
    /// lockedView and eventLockViewObject may be unassigned; the other two views must be set.
    /// </summary>
    protected virtual void HideEverything()
    {
        selectedChampionView.gameObject.SetActive(false);
        addChampionViewGameObject.SetActive(false);

        if (lockedView != null)
        {
            lockedView.gameObject.SetActive(false);
        }

        if (eventLockViewObject != null)
        {
            eventLockViewObject.SetActive(false);
        }
    }

    public void PlaceChampionView(ChampionInstance _champion, Action<ChampionInstance> _onClickAction)
    {
        HideEverything();

        champion = _champion;
        onClickAction = _onClickAction;

        selectedChampionView.gameObject.SetActive(true);

        selectedChampionView.Configure(champion);

        actualState = STATE.CHAMPION;
    }

    public void PlaceAddView(Action<ChampionInstance> _onClickAction)
    {
        HideEverything();

        champion = null;
        onClickAction = _onClickAction;

        addChampionViewGameObject.SetActive(true);


        actualState = STATE.ADD;
    }

    public void PlaceLockedView(Action<ChampionInstance> _onClickAction, Action _onPurchaseAction)
    {
        // An already locked slot keeps its view and callbacks, so repeated refreshes don't rebuild
        // it.
        if (actualState == STATE.LOCK)
            return;

        HideEverything();

        champion = null;
        onClickAction = _onClickAction;
        onPurchaseAction = _onPurchaseAction;

        lockedView.gameObject.SetActive(true);

        lockedView.Configure();

        actualState = STATE.LOCK;
    }

    public void PlaceEventLockedView()
    {
        // Without an event lock object the slot stays in its previous state.
        if (eventLockViewObject == null)
        {
            return;
        }

        HideEverything();

        // onClickAction is left from the previous state, so a click on an event-locked slot still
        // calls it, with a null champion.
        champion = null;
        eventLockViewObject.SetActive(true);

        actualState = STATE.EVENT_LOCK;
    }

    public void OnClickHero()
    {
        if (actualState == STATE.LOCK)
        {
            UserProfile userProf = UserProfileManager.instance.userProfile;
            int price = ClientDataModel.current.generalConfigDM.heroSecondSlotPrice;
            // Uses the second-slot price unless the player already owns 2 slots; for example,
            // heroSlots 1 charges heroSecondSlotPrice.
            if (userProf.heroSlots == 2)
            {
                price = ClientDataModel.current.generalConfigDM.heroThirdSlotPrice;
            }

			const SceneRegistry displayMode = SceneRegistry.PurchaseConfirmationBigPopupScene;

            var title = AppLocalization.instance.Get("HeroPurchase_Title");
            var msg = string.Format(AppLocalization.instance.Get("HeroPurchase_Msg"), price);

            PopupManager.ShowPopup(PopupDataModel.PurchaseConfirmation(title, msg, KnownCurrency.asc.ToString(), price, () =>
			{
				// Currency is checked when the confirmation is accepted, against the amount at
				// that moment.
				if (price <= userProf.hardCurrentyAmount)
				{
					StartCoroutine(PurchaseCoroutine(price));
				}
				else
				{
					IAPManager.instance.ShowNotEnoughtHardCurrency();
				}
			}, displayMode));
        }
        else if(onClickAction != null)
        {
            onClickAction(champion);
        }
    }

    IEnumerator PurchaseCoroutine(int price)
    {
        bool ready = false;
        // The response is not inspected; the coroutine only waits for the callback to fire.
        SessionManager.instance.UnlockHeroSlot((DefaultResponse resp) =>
        {
            ready = true;
        });

        while (!ready)
        {
            yield return null;
        }

        var loadingPopUp = LoadingPopupManager.ShowLoadingPopup(0f, LoadingParams.Small);

        Reporting.HeroSlotUnlockedEvent(price);

        MissionUtils.UpdateUnlockedHeroSlots();

        // The local currency is lowered by the price before the loading popup is cleared.
        yield return StartCoroutine(IAPManager.instance.UpdateHardCurrency(-price));

        LoadingPopupManager.ClearLoadingPopup(loadingPopUp);

        // The owner's refresh runs last, after currency and unlocked slots are updated.
        if (onPurchaseAction != null)
        {
            onPurchaseAction();
        }
    }
}
