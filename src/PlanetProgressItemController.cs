/*
 * One row of planet progress for the difficulty given by index. Configure compares the earned
 * stars with the world's maximum, toggles the complete and incomplete views, and looks up the
 * matching visible planetary-stars achievement to show its medal. A click reports the event and
 * hands that achievement to onClickAction, which the planet achievement popup sets.
 */
using UnityEngine;
using System;
using System.Linq;

public class PlanetProgressItemController : MonoBehaviour {
	public UILabel difficultyLabel;
	public UILabel progressLabel;

	public GameObject completeContainer;
	public GameObject incompleteContainer;

	public UISprite medalSprite;

	public int index;

	private AchievementDM achievement;
	private WorldDM worldDM;
	public System.Action<AchievementDM> onClickAction;

	public void Configure(WorldDM _worldDM, int stars) {
		this.worldDM = _worldDM;
		this.difficultyLabel.text = MissionUtils.LocalizeDifficulty(this.index);

		// The maximum is the mission count times maxStars. For example, 5 missions with maxStars 3
		// gives 15, so 15 or more stars counts as complete.
		int maxStarByDifficulty = this.worldDM.missions.Count * ClientDataModel.maxStars;
		this.progressLabel.SetLocalizationParameters(stars, maxStarByDifficulty);

		this.completeContainer.SetActive(stars >= maxStarByDifficulty);
		this.incompleteContainer.SetActive(stars < maxStarByDifficulty);

		var achievementDM = ClientDataModel.current.planetaryStarsAchievementDM.Values
				.FirstOrDefault(ach => ach.worldId == worldDM.id
						&& ach.difficulty == this.index
						&& ach.isVisibleInCollection);
		
		this.medalSprite.gameObject.SetActive(achievementDM != null);
		if(achievementDM != null) {
			this.achievement = achievementDM.achievementDM;
			
			this.medalSprite.spriteName = AchievementUtils.GetMedalSpriteName(achievement.trophyType);
		}
	}

	void OnClick() {
		if(this.achievement == null) {
			Log.Warning("Couldn't find planetary stars achievement for dificulty {0}", this.index);
			return;
		}
		Reporting.PlanetaryAchClicked(this.worldDM, this.index);
		if(this.onClickAction != null) {
			this.onClickAction(this.achievement);
		}
	}
}
