/*
 * Drives a champion's perk screen. Once the app is online, it takes the champion from the scene
 * transition model. Without one, it uses the first champion the user profile yields. It orders
 * that champion's rarity tiers by rarity level and fills the tower previews, rarity perk items and
 * portrait details. Each rarity item gets OnUpdatedPerks as its callback, which reloads the
 * champion from the profile by id and redraws everything. The back button also advances the
 * tutorial while it waits on this screen's back step.
 */
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

/**
 * Structures and Classes
 */

public class ChampionPerksController : SceneController
{
	// Input data
	public class Model : SceneModel
	{
	    public ChampionInstance championInstance;
	}
	
	/**
	 * Attributes
	 */
	public PortraitDetailsManager portraitDetailManager;
	public List<TowerStatPreviewController> towerPreviews;
	public List<RarityPerksItemController> rarityPerksItems;
	public TowerStatPreviewController.TowerPreviewCameraColors towerPreviewCameraColors;

	private List<ChampionRarityDM> championRaritiesDM;
	private Model model;

	public DynamicTutorialButtonController dynamicTutorialButton;
	
	/**
	 * Monobehaviours
	 */
	private IEnumerator Start()
	{
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

		// When the transition carried no Model of this type, the loop takes only the first
		// champion of the profile's collection and breaks. An empty collection leaves
		// championInstance null.
		model = SceneTransitionManager.CurrentSceneDM as Model;
		if (model == null)
		{
			model = new Model();
			foreach (ChampionInstance c in UserProfileManager.instance.userProfile.champions.Values)
			{
				model.championInstance = c;
				break;
			}
		}

		championRaritiesDM = model.championInstance.championDM.championRaritiesDM;
		// Ascending by rarityLevel: a comparison returning a - b puts level 1 before level 3, so
		// rarityPerksItems[i] later shows the i-th lowest tier.
		championRaritiesDM.Sort((ChampionRarityDM a, ChampionRarityDM b) => { return a.rarityLevel - b.rarityLevel; });

		RefreshUI();

		StartCoroutine(portraitDetailManager.LoadChampionPortrait
		(model.championInstance.championDM, PortraitDetailsManager.ImageType.MetaCropped));

		dynamicTutorialButton.forceSide = model.championInstance.championDM.forceSide;
	}
	
	/**
	 * Internal Functions
	 */
	private void RefreshUI()
	{
		// Only LIGHT_SIDE and DARK_SIDE set the UI camera background; any other force side leaves
		// the current colour.
		switch (model.championInstance.championDM.forceSide)
		{
			case ForceSide.LIGHT_SIDE:
				{
					UICamera.mainCamera.backgroundColor = towerPreviewCameraColors.lightSideColor;
					break;
				}
			case ForceSide.DARK_SIDE:
				{
					UICamera.mainCamera.backgroundColor = towerPreviewCameraColors.darkSideColor;
					break;
				}
		}


		foreach (TowerStatPreviewController controller in towerPreviews)
		{
			controller.Configure(model.championInstance, model.championInstance.championDM.faction);
			controller.gameObject.SetForceSide(model.championInstance.championDM.forceSide);
		}
		
		// Items are matched to tiers by position. With 4 items and 3 tiers, the fourth item gets a
		// null rarity, which RarityPerksItemController.Configure shows as coming soon.
		for (int i = 0; i < rarityPerksItems.Count; i++)
		{
			RarityPerksItemController controller = rarityPerksItems[i];

			ChampionRarityDM rarityDM = null;
			if (i < championRaritiesDM.Count)
			{
				rarityDM = championRaritiesDM[i];
			}
			

			controller.Configure(rarityDM, model.championInstance, OnUpdatedPerks);
			controller.gameObject.SetForceSide(model.championInstance.championDM.forceSide);
		}

		ChampionCollectionController.Structs.ChampionInfo championInfo = new ChampionCollectionController.Structs.
			ChampionInfo() { championInstance = model.championInstance, championDM = model.championInstance.championDM };
		portraitDetailManager.SetDetails(championInfo, PortraitDetailsManager.ShowOptions.MetaConfig);
	}

	private void OnUpdatedPerks()
	{
		// Takes the profile's current entry for this champion id instead of keeping the old
		// reference, so the redraw reflects the profile after the perk change.
		model.championInstance =
			UserProfileManager.instance.userProfile.champions[model.championInstance.id];
		RefreshUI();
	}

	public override void OnBackButton()
	{
		// At either tutorial back step, pressing back advances the tutorial and clears all popups
		// before the normal back handling runs.
		if(!TutorialState.IsDone && 
		    (TutorialState.currentStep == TutorialState.Step.Champion_Back1 ||
		    TutorialState.currentStep == TutorialState.Step.MigrationChampion_Back1))
		{
			TutorialState.Advance();
			PopupManager.ClearAllPopUps();
		}
		base.OnBackButton();
		
	}
}
