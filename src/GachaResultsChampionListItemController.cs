/*
 * A results-list entry that shows a champion portrait and reports a click as a single CHAMPION
 * reward item with amount 1. Configure can be called again on the same item: it cancels pending
 * loads, builds the portrait manager once from the given prefab, and refreshes the details with
 * the player's owned instance, if any.
 */
using UnityEngine;
using BridaFen.Common.Singleton;
using System.Linq;

public class GachaResultsChampionListItemController : MonoBehaviour
{
	public GameObject championPortraitContainer;

	System.Action<RewardItem> onClickAction;

	ChampionDM championDM;
	RewardItem reward;

	PortraitDetailsManager portraitManager;
	RewardIconHandler rewardIcon;

	public void Configure(ChampionDM _championDM, PortraitDetailsManager portraitDetailsManagerPrefab, System.Action<RewardItem> _onClickAction)
	{
		championDM = _championDM;
		onClickAction = _onClickAction;

		// Stops any portrait load still running from an earlier Configure call before a new one
		// starts.
		StopAllCoroutines();

		if (championDM == null)
		{
			Log.Error("GachaResultsChampionListItemController.Configure null champion");
			return;
		}

		ChampionInstance champInstance = Singleton<UserProfileManager>.instance.userProfile.champions.Values.FirstOrDefault(c => c.championId == championDM.id);

		// The portrait manager is instantiated only on the first Configure call; later calls reuse
		// it and ignore the prefab argument.
		if (portraitManager == null)
		{
			portraitManager = Instantiate(portraitDetailsManagerPrefab) as PortraitDetailsManager;
			championPortraitContainer.transform.MakeChild(portraitManager.gameObject.transform, championPortraitContainer.layer);
		}

		portraitManager.SetDetails(new ChampionCollectionController.Structs.ChampionInfo()
		{
			championInstance = champInstance,
			championDM = championDM
		}, PortraitDetailsManager.ShowOptions.StoreConfig);

		StartCoroutine(portraitManager.LoadChampionPortrait(championDM, PortraitDetailsManager.ImageType.Portrait));
	}

	public void OnChampionClick()
	{
		if (championDM != null && onClickAction != null)
		{
			onClickAction(new RewardItem()
			{
				rewardId = championDM.id,
				rewardAmount = 1,
				rewardType = RewardType.CHAMPION
			});
		}
	}
}
