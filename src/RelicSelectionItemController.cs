/*
 * Shows one relic in a selection list and tracks whether it is selected. Configure sets the relic,
 * its callbacks and three status containers: usable, already equipped by a tower, or blocked by
 * player rank. Selecting goes through the select callback, whose return value becomes the new
 * selected state; clicking only reports the relic.
 */
using UnityEngine;

public class RelicSelectionItemController : MonoBehaviour
{
	public GameObject generalContainer;
	public GameObject selectedContainer;
	public GameObject selectContainer;

	public RelicPrefabSwitch relicProxy;

	public UILabel nameLabel;
	
	public GameObject ableToEquipContainer;
	public GameObject alreadyEquippedContainer;
	public GameObject playerRankBlockedContainer;

	System.Func<RelicInstance, bool> onSelectAction;
	System.Action<RelicInstance> onClickAction;

	[HideInInspector]
	public RelicInstance relic;

	bool locked;
	bool ownedByTower;
	bool selected;

	/// <summary>
	/// Empty-slot form: hides the item and keeps any earlier state.
	/// </summary>
	public void Configure()
	{
		generalContainer.SetActive(false);
	}
	
	public void Configure( ForceSide forceSide, RelicInstance _relic, bool _selected,
	                       System.Action<RelicInstance> _onClickAction, System.Func<RelicInstance, bool> _onSelectAction)
	{
		if (_relic == null)
		{
			generalContainer.SetActive(false);
			return;
		}

		generalContainer.SetActive(true);
		relic = _relic;
		onClickAction = _onClickAction;
		onSelectAction = _onSelectAction;

		gameObject.SetForceSide(forceSide);

		selected = _selected;
		CheckSelected();

		relicProxy.Configure(relic.relicDM);
		nameLabel.text = relic.relicDM.name;

		// Locked when the player's rank is below the relic's requirement, for example rank 4
		// against a requirement of 5.
		locked = BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile.playerRank <
					relic.relicDM.playerRankRequirement;

		ownedByTower = false;
		TowerDM tower;
		// A relic already selected here is never treated as tower-owned; otherwise an owner id
		// naming a known tower marks it owned.
		if (!_selected && !string.IsNullOrEmpty(relic.owner) && ClientDataModel.current.towersDM.TryGetValue(relic.owner, out tower))
			ownedByTower = true;

		// Tower ownership wins: locked and owned together show only alreadyEquippedContainer.
		ableToEquipContainer.SetActive(!locked && !ownedByTower);
		alreadyEquippedContainer.SetActive(ownedByTower);
		playerRankBlockedContainer.SetActive(locked && !ownedByTower);
	}

	public void OnClickRelic()
	{
		if (onClickAction != null)
			onClickAction(relic);
	}

	public void OnSelectRelic()
	{
		// Locked and tower-owned relics ignore selection, leaving the selected state unchanged.
		if (onSelectAction == null || locked || ownedByTower)
			return;

		selected = onSelectAction(relic);
		CheckSelected();
	}

	public void CheckSelected()
	{
		selectContainer.SetActive(!selected);
		selectedContainer.SetActive(selected);
	}
}
