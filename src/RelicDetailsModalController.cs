/*
 * Fills the relic detail modal from one relic instance and slides the modal in if it still sits at
 * its start position. The owner line shows only when the relic has an owner, and the rank and
 * tower lock markers are switched from the player's rank and the relic's owner.
 */
using UnityEngine;
using BridaFen.Common.Singleton;

public class RelicDetailsModalController : MonoBehaviour 
{
	public AnimatedSlideWithOffset modal;
	

	public UILabel relicNameLabel;
	public UILabel relicDescLabel;
	public UILabel ownedByLabel;
	public TowerRelicPrefabController iconProxy;
	public UILabel levelRequirementLabel;
	public GameObject lockedByPlayerRank;
	public GameObject lockedByTower;
	public UISprite towerIcon;

	public void Configure(RelicInstance relicInstance)
	{
		// Only a modal still at its Start state is shown, so calling Configure again while it is
		// open just refreshes the contents.
		if(modal.currentState == AnimatedSlideWithOffset.CurrentState.Start)
		{
			modal.StartShowTransition(false, null);
		}

		relicNameLabel.text = relicInstance.relicDM.name;
		relicDescLabel.text = relicInstance.relicDM.description;
		if(string.IsNullOrEmpty(relicInstance.owner))
		{
			ownedByLabel.gameObject.SetActive(false);
		}
		else
		{
			ownedByLabel.gameObject.SetActive(true);
			ownedByLabel.SetLocalizationParameters(new object[] 
			{
				relicInstance.ownerName, AppLocalization.instance.Get(relicInstance.currentSide.ToString())
			});
		}

		iconProxy.Configure(relicInstance.relicDM);

		// Locked when the rank is below the requirement: rank 4 against a requirement of 5 shows
		// the marker, while rank 5 hides it.
		bool lockedByPlayerRankValue = UserProfileManager.instance.userProfile.playerRank < relicInstance.relicDM.playerRankRequirement;

		lockedByPlayerRank.SetActive(lockedByPlayerRankValue);

		levelRequirementLabel.SetLocalizationParameters(new object[]
		{
			relicInstance.relicDM.playerRankRequirement
		});

		lockedByTower.SetActive(relicInstance.relicDM.relicType == RelicType.TOWER && !string.IsNullOrEmpty(relicInstance.owner));

		TowerDM towerDM;
		// When the owner id is not found in the towers data, the tower icon keeps whatever sprite
		// it had before.
		if(!string.IsNullOrEmpty(relicInstance.owner) && ClientDataModel.current.towersDM.TryGetValue(relicInstance.owner, out towerDM)){
			towerIcon.spriteName = towerDM.icon;
			lockedByTower.SetForceSide(relicInstance.currentSide);
		}
	}
}
