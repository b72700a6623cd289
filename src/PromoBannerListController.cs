/*
 * Loads the promo banners once online and sorts them by indexOrder. It creates one bullet per
 * banner from a template, feeds the scrolling table and starts auto-rotation. With no banners it
 * hides the table and itself. Page changes update the bullets and reset the rotation timer. Banner
 * clicks go to a currency popup, the store or a web view.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class PromoBannerListController : MonoBehaviour
{
	public PromoBannerSwitch bullet;
	public CenteredScrollableList table;

	public float bulletDistance = 20f;

	private List<PromoBannerDM> promoBanners;

	private List<PromoBannerSwitch> bulletsList;

	int currentIndex;

	int currentTime;

	YieldInstruction waitOneSecond = new WaitForSeconds(1);

	IEnumerator Start()
	{
        yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

		//load the banners

		promoBanners = new List<PromoBannerDM>(ClientDataModel.current.promoBannersDM.Values);

		int count = promoBanners.Count;
		if (count > 0)
		{
			//sort the list by order index
			promoBanners.Sort(delegate (PromoBannerDM a, PromoBannerDM b) { return a.indexOrder - b.indexOrder; });

			//add the bullets
			bulletsList = new List<PromoBannerSwitch>();
			for (int i = 0; i < count; i++)
			{
				var bullet = Instantiate(this.bullet) as PromoBannerSwitch;
				transform.MakeChild(bullet.transform, gameObject.layer);
				// Bullets are spaced along x from the template; with distance 20, the third bullet
				// sits 40 to the right.
				bullet.transform.localPosition = this.bullet.transform.localPosition + i * bulletDistance * Vector3.right;
				bullet.index = i;
				bulletsList.Add(bullet);
			}

			// The template only serves as a source; its copies are the visible bullets.
			this.bullet.gameObject.SetActive(false);

			table.pageChanged += OnTableChange;
			table.SetConfigureInstanceDelegate(ConfigureInstance);
			table.ReloadData(count);

			StartCoroutine(RotateCoroutine());
		}
		else
		{
			table.gameObject.SetActive(false);
			gameObject.SetActive(false);
		}
	}

	void OnDestroy()
	{
		// If there were no banners the handler was never added; removing an absent handler does
		// nothing.
		table.pageChanged -= OnTableChange;
	}

	void OnTableChange(int index)
	{
		currentIndex = index;
		// Resetting the timer restarts the rotation wait after any page change, including manual
		// swipes.
		currentTime = 0;

		foreach (var bullet in bulletsList)
		{
			bullet.SetActive(currentIndex);
		}
	}

	void ConfigureInstance(Transform t, int pos)
	{
		var controller = t.GetComponent<PromoBannerListItemController>();
		if (controller != null)
		{
			controller.Configure(promoBanners[pos]);
			controller.onClickAction = OnPromoBannerClicked;
		}
	}

	void OnPromoBannerClicked(PromoBannerDM promoBannerDM)
	{
		if(string.IsNullOrEmpty(promoBannerDM.webViewURL))
		{
			// Without a URL, currency and energy offers open a purchase popup and every other
			// category opens the store.
			switch(promoBannerDM.offerCategory)
			{
			case OfferCategory.SOFT_CURRENCY:
			case OfferCategory.HARD_CURRENCY:
			case OfferCategory.ENERGY:
				PopupManager.ShowPopup(PopupDataModel.CurrencyPurchasePopup (promoBannerDM.offerCategory));
				break;
			default:
				SceneTransitionManager.PushToScene(SceneRegistry.StoreScene, new StoreController.Model () {category = promoBannerDM.offerCategory});
				break;
			}
		}
		else
		{
			SceneTransitionManager.PushToScene(SceneRegistry.WebViewScene, new WebViewController.Model () {url = promoBannerDM.webViewURL});
		}
	}

	IEnumerator RotateCoroutine()
	{
		while (true)
		{
			// Counts whole seconds; the delay is re-read on each pass. With a delay of 5, it waits
			// about 5 seconds.
			while (currentTime < ClientDataModel.current.generalConfigDM.promoBannerRotationDelay)
			{
				currentTime++;
				yield return waitOneSecond;
			}

			// Wraps to the first banner; with 3 banners, index 2 goes to 0.
			int index = (currentIndex + 1) % table.length;
            table.GotoListItem(index, true);
		}
	}
}
