/*
 * Fills one store popup row in one of two modes: a guaranteed-gacha row that loads a prefab and
 * shows a localized name, or a reward row that shows an icon and a label. Each Configure call
 * stops any earlier loading coroutine before it starts its own. A click reports the stored reward,
 * which the gacha mode leaves null.
 */
using UnityEngine;
using System;
using BridaFen.Common;

public class StorePopupListItemController : MonoBehaviour {
	public RewardIconHandler rewardIcon;
	public UILabel rewardLabel;
	public PrefabProxy guaranteeGachaProxy;
	public System.Action<RewardItem> onClickAction;
	
	private RewardItem reward;
	
	public void Configure(string guaranteeGachaId, AssetBundleInfo asset, ForceSide forceSide)
	{
		StopAllCoroutines();
		
		gameObject.SetForceSide(forceSide);
		reward = null;
		
		if (guaranteeGachaProxy != null) {
			guaranteeGachaProxy.gameObject.SetActive(true);
		}
		rewardIcon.gameObject.SetActive(false);
		rewardLabel.text = AppLocalization.instance.Get(guaranteeGachaId + "_name");

		if (guaranteeGachaProxy != null)
			StartCoroutine(guaranteeGachaProxy.ChangeAssetCoroutine(asset.assetName, asset.bundleId));
	}
	
	public void Configure(RewardItem _reward, ForceSide forceSide)
	{
		StopAllCoroutines();
		
		gameObject.SetForceSide(forceSide);
		reward = _reward;
		
		if (guaranteeGachaProxy != null) {
			guaranteeGachaProxy.gameObject.SetActive(false);
		}
		rewardIcon.gameObject.SetActive(true);
		// Champion rewards show only the name. Other rewards append the amount, so an amount of 3
		// gives "{name} x3".
		if(reward.rewardType == RewardType.CHAMPION)
			rewardLabel.text = reward.name;
		else
			rewardLabel.text = string.Format ("{0} x{1}", reward.name, reward.rewardAmount);
		
		StartCoroutine(rewardIcon.SetIcon(reward.rewardType, reward.rewardId));
	}
	
	public void OnClickAction()
	{
		if (onClickAction != null) {
			onClickAction(reward);
		}
	}
}
