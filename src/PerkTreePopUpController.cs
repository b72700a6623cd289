/*
 * Popup showing one champion rarity tier's perk tree as a scrolling list of two-perk rows. It also
 * shows rarity stars, the affinity tower bonus and a sliding description panel. Once online,
 * Initialize takes the popup Model, or a random profile champion, configures the table and
 * subscribes to the description panel's profile updates. Selecting a perk configures the panel and
 * updates row selection. After a purchase or champion XP use, OnUserProfileUpdatedHandler reloads
 * the champion, rebuilds the table, calls the caller's onUpdatedPerksCb and refreshes an open
 * description.
 */
using System.Collections.Generic;
using System;
using BridaFen.Common.Singleton;
using UnityEngine;

public class PerkTreePopUpController : PopupController
{
	public class Model : PopupDataModel
	{
		public ChampionInstance championInstance;
		public ChampionRarityDM championRarityDM;
		public Action onUpdatedPerksCb;
	}

	/// <summary>
	/// PerkItemController reads prefab and timeToWait for the unlock celebration.
	/// </summary>
	[Serializable]
	public struct PerkUnlockEffectConfig
	{
		public GameObject prefab;
		public float timeToWait;
	}
	
	//Input Data
	private Model popupModel;
	
	// Internal
	private string currentPerkId;
	
	// GUI Components
	public ScrollableList table;
	public UILabel towerStatDescriptionLabel;
	public UILabel towerStatsValueLabel;
	public List<GameObject> rarityStars;
	public PrefabProxy affinityTowerPrefabProxy;
	public AnimatedSlideWithOffset perkPopupSlider;
	public PerkDescriptionPanelController perkDescriptionPanelController;
	public PerkUnlockEffectConfig perkUnlockEffectConfig;
	/// <summary>
	/// Set by the description panel after an unlock and cleared by the PerkItemController that
	/// starts its effect for it.
	/// </summary>
	public PerkDM recentlyAdquiredPerk;
	
	/// <summary>
	/// True only at the two open-perk-tree steps. In them, ShowPerkDesctription advances the
	/// tutorial and the first row's left button is registered with both tutorial controllers.
	/// </summary>
	private bool IsInTutorial
	{
		get
		{
			if(TutorialState.IsDone) return false;
			
			switch(TutorialState.currentStep)
			{
			case TutorialState.Step.Champion_OpenPerkTree:
			case TutorialState.Step.MigrationChampion_OpenPerkTree:
			return true;
			default:
			return false;
			}
		}
    }
	public TutorialUIController tutorialController;
	public TutorialUIController migrationTutorialController;
	
	/**
	 * Monobehaviours
	 */
protected override void Awake()
	{
		base.Awake();
		// Gives the list's camera a higher depth than the popup camera, so the list is drawn on
		// top; OnDestroy undoes the counter increment below.
		table.camera.depth = camera.depth + 1;
		PopupManager.popupIdCounter++;
	}
	
	protected override void Start()
	{
		InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);
		// In the editor with no model, it also goes online once boot is ready, so Initialize can
		// run.
		if (model == null && Application.isEditor)
		{
			InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
		}
	}

	private void Initialize()
	{
		popupModel = model as Model;
		
		if (popupModel == null)
		{
			popupModel = new Model();
			popupModel.championInstance = UserProfileManager.instance.userProfile.champions.GetRandomElement();
			popupModel.championRarityDM = popupModel.championInstance.championRarityDM;
		}

		Configure();
		table.GotoTop();
		perkDescriptionPanelController.onUserProfileUpdated += OnUserProfileUpdatedHandler;
		
		if(mainPopUpSlider != null)
		{
			mainPopUpSlider.StartShowTransition();
		}
	}
	
	/**
	 * Popup Controller
	 */
	public void Configure()
	{
		table.SetConfigureInstanceDelegate(ConfigureRowItem);
		// Two perks per row, rounded up: 5 perk ids give ceil(2.5) = 3 rows, the last with only a
		// left perk.
		table.ReloadData(Mathf.CeilToInt(popupModel.championRarityDM.perkIds.Length / 2f));

		this.gameObject.SetForceSide(popupModel.championInstance.championDM.forceSide);
		for (int i = 0; i < rarityStars.Count; i++)
		{
			// Star i is on when rarityLevel is at least i + 1, so level 2 lights stars 0 and 1.
			rarityStars[i].SetActive(popupModel.championRarityDM.rarityLevel >= i + 1);
		}

		// Uses the first enumerated tower with no required tower and the champion's affinity
		// class. If none matches, the labels and prefab keep their previous content.
		foreach (TowerDM towerDM in ClientDataModel.current.towersDM.Values)
		{
			if (!string.IsNullOrEmpty(towerDM.required_TowerId)) continue;
			if (towerDM.towerClass != popupModel.championInstance.championDM.affinity_TowerClass) continue;

			towerStatDescriptionLabel.text = towerDM.baseName;
			towerStatsValueLabel.SetLocalizationParameters(new object[] { towerDM.GetIncreasePercentage(popupModel.championInstance) });

			AssetBundleInfo bundleInfo = towerDM.GetAssetInfo(popupModel.championInstance.championDM.faction);
			StartCoroutine(affinityTowerPrefabProxy.ChangeAssetCoroutine(bundleInfo.assetName, bundleInfo.bundleId, gameObject.layer));
			break;
		}
	}
	
	public void OnUserProfileUpdatedHandler()
	{
		ChampionInstance championInstanceUpdated = UserProfileManager.instance.userProfile.champions[popupModel.championInstance.id];
		popupModel.championInstance = championInstanceUpdated;
		
		Configure();
		
		if (popupModel.onUpdatedPerksCb != null) popupModel.onUpdatedPerksCb();
           
        // Refreshes the description only when the slide is fully shown or moving.
        if(perkPopupSlider.currentState == AnimatedSlideWithOffset.CurrentState.End || perkPopupSlider.onTransition)
		{
			ShowPerkDesctription(ClientDataModel.current.perksDM.TryGetValue(currentPerkId));
		}
	}

	public void ClosePerkDescription()
	{
		if(!TutorialState.IsDone)
		{
			if(TutorialState.currentStep == TutorialState.Step.Champion_ClosePerkTree1 ||
				TutorialState.currentStep == TutorialState.Step.MigrationChampion_ClosePerkTree1)
			{
				TutorialState.Advance();
			}
			else
			{
				return;
			}
		}
		
		perkPopupSlider.StartHideTransition();
		perkDescriptionPanelController.OnHide();
	}
	
	public void ShowPerkDesctription(PerkDM perkDM)
	{
		// Slides in only from the hidden Start state, so repeated selections while open don't
		// restart it.
		if(perkPopupSlider.currentState == AnimatedSlideWithOffset.CurrentState.Start)
		{
			perkPopupSlider.StartShowTransition();
		}
		
		if(IsInTutorial)
		{
			TutorialState.Advance();
		}

		// The panel is reconfigured on every call, including for the already selected perk, so it
		// reflects refreshed profile values.
		perkDescriptionPanelController.Configure(this, popupModel.championInstance, popupModel.championRarityDM, perkDM);

		if(perkDM.id == currentPerkId) return;//No need to select the same item
		currentPerkId = perkDM.id;
		
		foreach (Transform item in table.GetListItemInstances())
		{
			PerkRowItemController controller = item.GetComponent<PerkRowItemController>();
			controller.SetSelected(currentPerkId);
		}
	}

	/*
	 * Callbacks
	 */
	private void ConfigureRowItem(Transform item, int index)
	{
		// Row index maps to perkIds[2*index] and perkIds[2*index+1], so row 1 uses ids 2 and 3. A
		// missing or EMPTY_PERK_ID right id leaves the right perk null, which hides the right
		// item.
		int itemIndex = 2 * index;
		string leftItemId = popupModel.championRarityDM.perkIds[itemIndex];
		itemIndex = 2 * index + 1;
		string rightItemId = itemIndex < popupModel.championRarityDM.perkIds.Length ? popupModel.championRarityDM.perkIds[itemIndex] : null;
		
        PerkDM leftPerkDM = ClientDataModel.current.perksDM[leftItemId];

        PerkDM rightPerkDM = null;
        if(!string.IsNullOrEmpty(rightItemId) && rightItemId != PerkDM.EMPTY_PERK_ID)
        {
            rightPerkDM = ClientDataModel.current.perksDM[rightItemId];
        }

		PerkRowItemController controller = item.GetComponent<PerkRowItemController>();
		controller.Configure(
            popupModel.championInstance,
            popupModel.championRarityDM, 
            leftPerkDM, 
            rightPerkDM,
			this,
			currentPerkId
        );
        
        controller.gameObject.SetForceSide(popupModel.championInstance.championDM.forceSide);
		
		// In the tutorial, only the first row's left perk button is added to both tutorial
		// controllers, and both overlays move onto it.
		if(IsInTutorial && index == 0)
		{
			tutorialController.availableButtons.Add(controller.leftPerkItemController.button);
			tutorialController.container.transform.position = controller.leftPerkItemController.transform.position;
			
			migrationTutorialController.availableButtons.Add(controller.leftPerkItemController.button);
			migrationTutorialController.container.transform.position = controller.leftPerkItemController.transform.position;
		}

	}

	public void ShowUseChampionXpItemPopUp()
	{
		PopupManager.ShowPopup(PopupDataModel.UseChampionXpItemsModel(popupModel.championInstance.championDM.id, OnChampionXpItemUse));
	}

	public void ShowUsePlayerRankXpItemPopUp()
	{
		PopupManager.ShowPopup(PopupDataModel.UsePlayerRankXpItemsModel(OnPlayerRankXpItemUse));
	}

	/// <summary>
	/// Champion XP use runs the full profile refresh, while player rank XP use below only
	/// reconfigures the panel for the current perk.
	/// </summary>
	private void OnChampionXpItemUse()
	{
		OnUserProfileUpdatedHandler();
	}

	private void OnPlayerRankXpItemUse()
	{
		ShowPerkDesctription(ClientDataModel.current.perksDM.TryGetValue(currentPerkId));
	}

	private void OnDestroy()
	{
		PopupManager.popupIdCounter--;
	}

	public override void OnLeftButton()
	{
		// In the tutorial, the popup closes only at either ClosePerkTree2 step, which is advanced
		// first; other steps ignore the press.
		if(!TutorialState.IsDone)
		{
			if(TutorialState.currentStep == TutorialState.Step.Champion_ClosePerkTree2 ||
				TutorialState.currentStep == TutorialState.Step.MigrationChampion_ClosePerkTree2)
			{
				TutorialState.Advance();
			}
			else
			{
				return;
			}
		}
		
		base.OnLeftButton();
	}
}
