/*
 * Drives the new-offer tag on a store tab. Configure shows the tag when any offer in the list has
 * a pending notification, and UpdateStorage records the listed offer ids per category and clears
 * their new flags. UpdateStorage does nothing before Configure has run or while the tag is
 * inactive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BridaFen.Common.Singleton;

public class StoreNewTagController : MonoBehaviour 
{
	#region Serialized Attributes
	public OfferCategory offerCategory;

	#endregion

	#region Member Variables
	private bool initialized;

	#endregion

	public void Configure(List<BaseOfferDM> offers)
	{
		gameObject.SetActive(offers.Exists(o => 
			{
				StoreNotification storeNotification = UserProfileUtils.instance.storeNotifications.TryGetValue(o.baseId);
				if (storeNotification != null)
				{
					return storeNotification.hasAnyNotification;
				} 
				else 
				{
					return false;
				}
			}));
		initialized = true;
	}

	public void UpdateStorage(List<BaseOfferDM> offers)
	{
		// Also skipped when the tag or a parent is inactive, which includes the case where
		// Configure found no notifications.
		if (!initialized || !gameObject.activeInHierarchy)
		{
			return;
		}

		// Store keys of offers
		KeyValueStorage store = KeyValueStorage.Instance(KeyValueStorage.Storage.STORE_OFFERS);

		// Ids are joined with ';' and the trailing separator is trimmed, so offers A and B store
		// "A;B"; a step-up offer contributes the id of every step in its chain.
		string newVal = string.Empty;
		offers.ForEach(o =>
		{ 
			StoreOfferDM storeOfferDM = o as StoreOfferDM;

			if (storeOfferDM != null && storeOfferDM.stepUpStoreOffer != null)
			{
				// This is a stepUpOffer, store all ids of the chain.
				foreach (StepUpOfferDM step in storeOfferDM.stepUpStoreOffer.steps)
				{
					newVal += step.storeOfferDM.id + ';';
				}
			}
			else
			{
				// This is a common offer, store the offer id.
				newVal += o.baseId + ';';
			}

			StoreNotification storeNotification = UserProfileUtils.instance.storeNotifications.TryGetValue(o.baseId);
			if (storeNotification != null) 
			{
				storeNotification.isNew = false;
			}
		});
		// Keyed by the category name, so each tab overwrites only its own entry.
		store.SetValue(offerCategory.ToString(), newVal.TrimEnd(new char[]{';'}));
	}
}
