// The host's parts of the home screen.
using UnityEngine;

public static partial class GameHost
{
	/// <summary>
	/// The home's promotion banners and its HUD, as its scene holds them.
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
	}
}
