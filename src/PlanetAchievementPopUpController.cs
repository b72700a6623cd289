/*
 * Popup that lists a world's star progress per difficulty and shows an achievement's detail in a
 * sliding modal. Start reads the world from the model, gives each progress item its star count and
 * routes the item's clicks to ShowAchievement. Back and dismiss close an open modal first.
 */
using UnityEngine;
using System.Collections.Generic;
using BridaFen.Common.Singleton;

public class PlanetAchievementPopUpController : PopupController {
	public SlidingModalsManager sliderManager;
	public AnimatedSlideWithOffset achivementSlider;
	public TrophyListItem achievementItem;

	public PlanetProgressItemController[] planetProgressItems;

	protected override void Start() {
		StageSelectionInfoPopupController.Model info = this.model as StageSelectionInfoPopupController.Model;
		this.title.text = info.worldDM.name;
		Dictionary<int, int> progress = MissionUtils.GetWorldProgress(info.worldDM);
		foreach(PlanetProgressItemController item in this.planetProgressItems) {
			int stars = 0;
			// A difficulty missing from the progress dictionary keeps zero stars, because
			// TryGetValue leaves the default.
			progress.TryGetValue(item.index, out stars);
			item.Configure(info.worldDM, stars);
			item.onClickAction = this.ShowAchievement;
		}
	}

	void ShowAchievement(AchievementDM achDM) {
		this.sliderManager.ShowModal(this.achivementSlider, false);
		var userAchievements = UserProfileManager.instance.userProfile.achievements;
		Achievement achievement = null;
		// When the user has no achievement map, the item is configured with a null user
		// achievement.
		if(userAchievements != null) {
			userAchievements.TryGetValue(achDM.id, out achievement);
		}
		this.achievementItem.Configure(0, achDM, achievement);
	}

	public override void OnBackButton() {
		if(this.sliderManager.isAnyModalActive) {
			this.sliderManager.HideActiveModal();

		} else {
			base.OnBackButton();
		}
	}

	public override void OnDismissButton() {
		if(this.sliderManager.isAnyModalActive) {
			// Dismissal is passed as a callback, so it runs only after the modals finish hiding.
			this.sliderManager.HideEverythingWithDelay(base.OnDismissButton);

		} else {
			base.OnDismissButton();
		}
	}

}
