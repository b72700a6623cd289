/*
 * When no model was supplied, fills a generic popup with the localized difficulty-1 label, then
 * shows it.
 */
using UnityEngine;

public class MiniGameDifficultyUnlockedPopUpController : BaseAchievementPopUpController {

	protected override void Start() {
		if (model == null) {
			model = PopupDataModel.EmptyModel(SceneRegistry.GenericPopUpScene);
			model.message = MissionUtils.LocalizeDifficulty(1);

		}
		base.Start();
		ShowContainer();
	}
}
