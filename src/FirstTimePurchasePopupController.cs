/*
 * A popup that lists up to three first-time purchase offers next to a countdown and a banner.
 * Start picks offers that match the user's current side, sorts them by sortIndex and binds them to
 * three fixed slots, hiding any empty slot. Update closes the popup once FirstTimePurchaseManager
 * reports the window inactive, and dismissing the popup reports a close click.
 */
using System.Collections.Generic;

public class FirstTimePurchasePopupController : PopupController
{
	public TimerController timer;

	private bool isInitialized = false;

	private List<FTUPStoreOfferDM> offers = new List<FTUPStoreOfferDM>();

	public FTUPofferItemController offerItem1;
	public FTUPofferItemController offerItem2;
	public FTUPofferItemController offerItem3;

	public PrefabProxy bannerProxy;

	protected override void Start()
	{
		base.Start();

		if(!Singleton<FirstTimePurchaseManager>.instance.isActive())
		{
			// Setup still continues below even after the object is deactivated.
			gameObject.SetActive(false);
		}

		timer.SetEndTime(Singleton<FirstTimePurchaseManager>.instance.endTimeMilliseconds);

		// Update checks activity only after this flag is set, so the check never runs before
		// Start.
		isInitialized = true;

		foreach(var offer in ClientDataModel.current.ftupStoreDM.Values)
		{
			// Picks offers in dictionary enumeration order and stops at three. The sort below
			// orders only these chosen offers.
			if(Singleton<UserProfileManager>.instance.userProfile.currentSide != offer.forceSide) continue;

			offers.Add(offer);

			if (offers.Count >= 3) break;
		}

		bannerProxy.StartCoroutine(bannerProxy.ChangeAssetCoroutine(ClientDataModel.current.generalConfigDM.ftupBannerAssetName, ClientDataModel.current.generalConfigDM.ftupBannerBundleId, -1, true));

		offers.Sort((FTUPStoreOfferDM a, FTUPStoreOfferDM b) => 
		{
			// Subtraction gives ascending order: a=2, b=5 returns -3, which puts a first.
			return a.sortIndex - b.sortIndex;
		});

		// Example: with two offers, slots 1 and 2 are filled and slot 3 is hidden.
		if(offers.Count >= 1)
		{
			offerItem1.gameObject.SetActive(true);
			offerItem1.Setup(offers[0]);
		}
		else
		{
			offerItem1.gameObject.SetActive(false);
		}

		if(offers.Count >= 2)
		{
			offerItem2.gameObject.SetActive(true);
			offerItem2.Setup(offers[1]);
		}
		else
		{
			offerItem2.gameObject.SetActive(false);
		}

		if(offers.Count >= 3)
		{
			offerItem3.gameObject.SetActive(true);
			offerItem3.Setup(offers[2]);
		}
		else
		{
			offerItem3.gameObject.SetActive(false);
		}
	}

	protected override void Update()
	{
		base.Update();

		if(!isInitialized)
		{
			return;
		}
		
		if(!Singleton<FirstTimePurchaseManager>.instance.isActive())
		{
			// The popup is removed through its model, not by deactivating it.
			PopupManager.DestroyPopup(model);
			return;
		}
	}

	public override void OnDismissButton()
	{
		Reporting.FTUP(null, Reporting.ClickType.CLOSE);
		base.OnDismissButton();
	}
}
