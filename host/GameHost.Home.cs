// The host's parts of the home screen and of the mission's pre-battle popup.
using UnityEngine;

public static partial class GameHost
{
	/// <summary>
	/// The home's promotion banners and its HUD, and the pre-battle popup's difficulty slots and
	/// leaderboard, as their scenes hold them.
	/// </summary>
	static void BuildHome(GameObject root, GameObject controller)
	{
		if (controller.GetComponent<PlanetSelectionController>() != null)
		{
			// The promotion banners: a list scrolling across, a banner a row.
			PromoBannerListController banners = Part<PromoBannerListController>(controller.transform);
			banners.table = List<PromoBannerScrollableList>(root, banners.gameObject, typeof(PromoBannerListItemController));
			banners.table._orientation = ScrollableList.Orientation.Horizontal;
			// The HUD's hard currency, soft currency and energy, each a button; the energy's label
			// holds the format its amount is shown in.
			Button<HardCurrencyAmountController>(controller.transform);
			Button<SoftCurrencyAmountController>(controller.transform);
			EnergyIndicatorController energy = Button<EnergyIndicatorController>(controller.transform);
			energy.energyLabel = Part<UILabel>(energy.transform);
			energy.energyLabel.text = "{0}";
		}
		PreBattlePopupController preBattle = controller.GetComponent<PreBattlePopupController>();
		if (preBattle != null)
		{
			// A button for each of the three difficulties.
			preBattle.difficultySlots = new PreBattleDifficultyController[3];
			for (int i = 0; i < preBattle.difficultySlots.Length; i++)
			{
				PreBattleDifficultyController slot = Button<PreBattleDifficultyController>(controller.transform);
				slot.index = i + 1;
				slot.button = slot.GetComponent<UIButton>();
				preBattle.difficultySlots[i] = slot;
			}
			// The leaderboard's top players' and friends' lists, and their row.
			PreBattleLeaderboardController leaderboard = Part<PreBattleLeaderboardController>(controller.transform);
			leaderboard.topTable = List<ScrollableList>(root, leaderboard.gameObject, typeof(PreBattleLeaderboardListItemController));
			leaderboard.friendsTable = List<ScrollableList>(root, leaderboard.gameObject, typeof(PreBattleLeaderboardListItemController));
			preBattle.leaderboardController = leaderboard;
		}
	}
}
