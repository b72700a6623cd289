/*
 * Row for a step-up offer. It reuses the normal row but first shows loop and step progress,
 * switches content sets between infinite and finite mode, and uses overrides to feed the step-up
 * purchase limit, current step purchases and end time into the base limit and timer logic.
 */
using System.Collections.Generic;
using UnityEngine;

public class StepUpStoreListItemController : NormalStoreListItemController
{
	public UILabel loopDetailsLabel;

	public UILabel stepDetailsLabel;

	public GameObject[] normalStepContents;

	public GameObject[] infiniteStepContents;

	public override void Configure(BaseOfferDM offer, UIDraggableCamera dCamera)
	{
		// The step-up labels are filled before base.Configure runs, which fills the rest of the
		// row.
		StoreOfferDM storeOfferDM = offer as StoreOfferDM;
		if (storeOfferDM.stepUpStoreOffer == null)
		{
			Log.Warning("Unable to config stepUp offer");
			return;
		}
		// Shows localized text for infinite loops, and the loop count otherwise.
		string arg = storeOfferDM.stepUpStoreOffer.isInfinite ? BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get("stepUpStorePopUp_infinitePurchasesLeftValue") : storeOfferDM.stepUpStoreOffer.loopTimes.ToString();
		loopDetailsLabel.SetLocalizationParameters(storeOfferDM.stepUpStoreOffer.currentLoopTimes, arg);
		// The step index is shown from 1, e.g. index 0 of 3 steps passes 1 and 3.
		stepDetailsLabel.SetLocalizationParameters(storeOfferDM.stepUpStoreOffer.currentStepUpOfferIndex + 1, storeOfferDM.stepUpStoreOffer.steps.Length);
		ConfigureUIByStepState(storeOfferDM.stepUpStoreOffer.isInfinite);
		base.Configure(offer, dCamera);
	}

	private void ConfigureUIByStepState(bool isInfinite)
	{
		// Tracks objects already set by the normal list. An object in both arrays ends up active
		// in both modes: in infinite mode it was just made inactive, so it is turned on; in finite
		// mode it is active and is skipped.
		HashSet<GameObject> hashSet = new HashSet<GameObject>();
		if (normalStepContents != null && normalStepContents.Length > 0)
		{
			GameObject[] array = normalStepContents;
			foreach (GameObject gameObject in array)
			{
				gameObject.SetActive(!isInfinite);
				hashSet.Add(gameObject);
			}
		}
		if (infiniteStepContents != null && infiniteStepContents.Length > 0)
		{
			GameObject[] array = infiniteStepContents;
			foreach (GameObject content in array)
			{
				if (!hashSet.Contains(content) || !content.activeSelf)
				{
					content.SetActive(isInfinite);
					if (!hashSet.Contains(content))
					{
						hashSet.Add(content);
					}
				}
			}
		}
		hashSet.Clear();
	}

	protected override int GetStoreOfferPurchaseLimit(StoreOfferDM storeOffer)
	{
		return storeOffer.stepUpStoreOffer.currentPurchaseLimit;
	}

	protected override int GetStoreOfferPurchaseAmount(StoreOfferDM storeOffer)
	{
		return storeOffer.stepUpStoreOffer.currentStepPurchases;
	}

	protected override long GetOfferEndTime(StoreOfferDM storeOffer)
	{
		return storeOffer.stepUpStoreOffer.endTimeTs;
	}
}
