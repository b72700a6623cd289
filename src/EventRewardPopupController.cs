/*
 * Popup showing a single reward's icon, localized type, name and description. Start reads the
 * reward from the popup model, which must be this Model; the icon is optional and loads in a
 * coroutine.
 */
using System;
using BridaFen;
using BridaFen.Common.Singleton;

public class EventRewardPopupController : PopupController {
	[Serializable] // for use the member with the editor
	public class Model : PopupDataModel {
		public RewardItem rewardItem;
	}

	public RewardIconHandler rewardIconHandler;
	public UILabel rewardTypeLabel;
	public UILabel rewardNameLabel;
	public UILabel rewardDescriptionLabel;

	Model datamodel;

	protected override void Start() {
		base.Start();
		// If the popup model is not this Model type, the cast gives null and the next line fails.
		this.datamodel = this.model as Model;
		var rewardType = this.datamodel.rewardItem.rewardType;
		var rewardId = this.datamodel.rewardItem.rewardId;

		if (this.rewardIconHandler != null)
			StartCoroutine(this.rewardIconHandler.SetIcon(rewardType, rewardId));

		// The type label is looked up as "RewardType_" followed by the enum name.
		this.rewardTypeLabel.text = AppLocalization.instance.Get("RewardType_" + rewardType.ToString());
		this.rewardNameLabel.text = this.datamodel.rewardItem.name;
		this.rewardDescriptionLabel.text = this.datamodel.rewardItem.description;
	}
}
