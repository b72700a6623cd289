/*
 * A popup that puts a reward's name and description into the base title and message labels,
 * instantiates an icon under iconParent, and loads that icon by the reward's type and id.
 */
using UnityEngine;

public class GachaResultsInfoPopupController : PopupController
{
	public class Model : PopupDataModel
	{
		public RewardItem rewardItem;
	}

	public RewardIconHandler rewardIconPrefab;
	public Transform iconParent;

	protected override void Start()
	{
		Model m = model as Model;
		title.text = m.rewardItem.name;
		message.text = m.rewardItem.description;

		RewardIconHandler icon = Instantiate(rewardIconPrefab) as RewardIconHandler;
		iconParent.MakeChild(icon.transform, iconParent.gameObject.layer);
		StartCoroutine(icon.SetIcon(m.rewardItem.rewardType, m.rewardItem.rewardId));
	}
}
