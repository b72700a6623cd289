/*
 * Runs the store scene. Once the client is online and, outside the tutorial, the offer art bundles
 * are preloaded, it sorts the available offers into special, hero and item tables, builds one list
 * entry per offer, and shows the table chosen by the toggles. UpdateUI rebuilds the lists from the
 * regular, daily and step-up offer data, and it also runs whenever the event manager reports an
 * update. Clicking an entry opens a store popup; confirming buys through the purchase manager and
 * moves to the gacha animation scene with a model that brings the player back here. assetsLoaded
 * holds back OnBeginTransitionIn and decides whether the first build marks the initial category's
 * offers as seen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using BridaFen.ABM;
using System.Linq;

public class StoreController : SceneController
{
	#region Inner Classes / Structs / Enums

	/// <summary>
	/// Scene model passed in on entry and rebuilt after a purchase, so that the store reopens on
	/// the same category and shows the gacha results popup on return.
	/// </summary>
	public new class Model : SceneModel
	{
		public OfferCategory category;
		public SceneRegistry previousScene;
		public GachaResultsPopupController.Model gachaResultsModel;
		public StageSelectionController.Model stageModel;
		public string openOfferId;
	}

	/// <summary>
	/// Inspector wiring for one category's table; Awake positions its two edges and keeps copies of
	/// these structs in offersTableRef.
	/// </summary>
	[System.Serializable]
	public struct OfferTable
	{
		public UIDraggableCamera camera;
		public GameObject container;
		public UIToggle toggleButton;
		public StoreNewTagController newTag;
		public Transform leftEdge;
		public Transform rightEdge;
	}

	#endregion

	#region Exposed Attributes

	public OfferTable specialTable;
	public OfferTable heroTable;
	public OfferTable itemTable;
	/// <summary>
	/// The horizontal gap between this corner and the next one sets the visible table width used in
	/// Awake.
	/// </summary>
	public Transform tableCorner1;
	public Transform tableCorner2;
	public float tableOffset;
	/// <summary>
	/// Y position given to each table container after its entries are laid out.
	/// </summary>
	public float tableHeightCorrection;
	#endregion

	#region Member Variables

	private Model model;
	private Dictionary<OfferCategory, OfferTable> offersTableRef;
	/// <summary>
	/// Offers per category, cleared and refilled by UpdateUI; its keys are the only categories that
	/// IsOfferAvailable accepts.
	/// </summary>
	private Dictionary<OfferCategory, List<BaseOfferDM>> offersDict;
	private OfferCategory currentCategory;
	/// <summary>
	/// Stays false until the first ShowTable call, so the first call always runs, even for the
	/// category already stored in currentCategory.
	/// </summary>
	private bool tableShown;
	private bool assetsLoaded;
	/// <summary>
	/// Negative half of the table width, computed in Awake and reused to centre each table's
	/// content.
	/// </summary>
	private float tableInitialPos;

	// Tutorial stuff
	public TutorialUIController tutorialController;
	/// <summary>
	/// True only while the tutorial is at its store offer step; the store then lists the single
	/// hardcoded tutorial offer and skips bundle preloading.
	/// </summary>
	private bool IsInTutorial
	{
		get
		{
			return !TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.Store_Offer;
		}
	}

	#endregion

	#region Unity Standard Methods

	public override void Awake()
	{
		base.Awake();
		assetsLoaded = false;
		// With corners at x = -300 and x = 500 the width is 800 and tableInitialPos is -400, so
		// every left edge sits at x = -400 and every right edge at x = 400.
		tableInitialPos = -0.5f * Mathf.Abs(tableCorner2.localPosition.x - tableCorner1.localPosition.x);
		specialTable.leftEdge.localPosition = tableInitialPos * Vector3.right;
		heroTable.leftEdge.localPosition = specialTable.leftEdge.localPosition;
		itemTable.leftEdge.localPosition = specialTable.leftEdge.localPosition;
		specialTable.rightEdge.localPosition = tableInitialPos * Vector3.left;
		heroTable.rightEdge.localPosition = specialTable.rightEdge.localPosition;
		itemTable.rightEdge.localPosition = specialTable.rightEdge.localPosition;
		// Built after the edges are set; these entries are struct copies, but their members
		// reference the same scene objects.
		offersTableRef = new Dictionary<OfferCategory, OfferTable> {
			{ OfferCategory.SPECIAL, specialTable },
			{ OfferCategory.HERO, heroTable },
			{ OfferCategory.ITEM, itemTable }
		};
		// Every table camera starts off; ShowTable later enables only the selected one.
		foreach (OfferTable table in offersTableRef.Values)
		{
			table.camera.gameObject.SetActive(false);
		}
		offersDict = new Dictionary<OfferCategory, List<BaseOfferDM>> {
			{ OfferCategory.SPECIAL, new List<BaseOfferDM>() },
			{ OfferCategory.HERO, new List<BaseOfferDM>() },
			{ OfferCategory.ITEM, new List<BaseOfferDM>() }
		};
	}

	/// <summary>
	/// The order matters: the scene model is read, bundles are preloaded, the lists are built, the
	/// initial toggle is set, and only then is assetsLoaded raised.
	/// </summary>
	IEnumerator Start()
	{
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
		AchievementUtils.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NORMAL;
		model = SceneTransitionManager.CurrentSceneDM as Model;
		// Without a scene model the store opens on the enum's default category; when run in the
		// editor with no model at all, a sample gacha results popup is also queued.
		if (model == null)
		{
			model = new Model();
			// User opened the store scene directly on the editor, without passing a scenemodel.
			// Preload a dummy gacha scene.
			if (SceneTransitionManager.CurrentSceneDM == null && Application.isEditor)
			{
				model.previousScene = SceneRegistry._NULL;
				model.gachaResultsModel = PopupDataModel.GachaResultsPopup(new RewardItem[] {
					new RewardItem () {
						rewardId = "softCurrency",
						rewardAmount = 100
					}
				}, null, false, false, null);
			}
		}
		// if the server is outdated it needs a reset before calling any API that requires that variables
		// are initialized correctly in the server
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

		if (!IsInTutorial)
		{
			// Wait for asset bundles to download
			yield return StartCoroutine(BridaFen.ABM.AssetBundleManager.instance.PreloadAssetBundles(GetPreloadAssets()));
		}
		
		// Subscribed after the first build; OnDestroy removes the same handler.
		UpdateUI();
		SWTDEventManager.instance.onEventUpdated += UpdateUI;
		
		// Mark the asset preloading as done.
		offersTableRef[model.category].toggleButton.value = true;
		// Raising this releases OnBeginTransitionIn, and it makes later rebuilds pass false for
		// updateNewTag, so they leave the stored offer keys alone.
		assetsLoaded = true;
		if (model.gachaResultsModel != null)
		{
			// The results popup can buy again through PurchaseOffer; the model field is cleared
			// once the popup is shown.
			model.gachaResultsModel.gachaAgainCb = PurchaseOffer;
			PopupManager.ShowPopup(model.gachaResultsModel);
			model.gachaResultsModel = null;
		}
	}

	private void OnDestroy()
	{
		SWTDEventManager.instance.onEventUpdated -= UpdateUI;
	}

	#endregion

	#region Custom Virtual Methods

	/// <summary>
	/// Holds the transition until Start has finished, then refreshes each table's new tag from the
	/// current lists before the base transition runs.
	/// </summary>
	public override IEnumerator OnBeginTransitionIn()
	{
		while (!assetsLoaded)
		{
			// Wait for assets to be loaded
			yield return null;
		}
		foreach (OfferCategory key in offersTableRef.Keys)
		{
			offersTableRef[key].newTag.Configure(offersDict[key]);
		}
		yield return StartCoroutine(base.OnBeginTransitionIn());
	}
	#endregion


	#region Other Methods

	/// <summary>
	/// Collects asset and bundle names for available regular and daily offers; entries with no
	/// asset name or a negative bundle id are dropped and are not preloaded.
	/// </summary>
	private List<AssetBundleInfo> GetPreloadAssets()
	{
		List<AssetBundleInfo> prefabsList = new List<AssetBundleInfo>();

		prefabsList.AddRange(ClientDataModel.current.storeDM.Values.Where(IsOfferAvailable).Select(o => new AssetBundleInfo() {
			assetName = o.baseAssetName, 
			bundleId = o.baseBundleId
		}));
		prefabsList.AddRange(ClientDataModel.current.dailyStoreDM.Values.Where(IsOfferAvailable).Select(o => new AssetBundleInfo() {
			assetName = o.baseAssetName, 
			bundleId = o.baseBundleId
		}));

		// Remove non-existant assets.
		prefabsList.RemoveAll(a => string.IsNullOrEmpty(a.assetName) || a.bundleId < 0);

		return prefabsList;
	}

	/// <summary>
	/// Each offer goes into the list for its own category, and an offer whose category is not a key
	/// of offersDict is rejected by IsOfferAvailable.
	/// </summary>
	private void UpdateUI()
	{
		foreach (OfferCategory category in offersDict.Keys)
		{
			offersDict[category].Clear();
		}

		if (IsInTutorial)
		{
			offersDict[OfferCategory.SPECIAL].Add(TutorialHardcodeManager.tutorialOffer);
			ConfigureTable();
			return;
		}

		// Add all available StepUpStoreOffers
		foreach (StepUpStoreOfferDM stepUpStoreOffer in ClientDataModel.current.stepUpStoreOffersDM.Values)
		{
			// Step-up chains with no current step or an invalid loop are skipped; otherwise only
			// the chain's current step offer is listed.
			if (stepUpStoreOffer.currentStepUpOffer == null)
			{
				continue;
			}

			if (!stepUpStoreOffer.isCurrentLoopValid)
			{
				continue;
			}

			StoreOfferDM stepUpStoreOfferDM = stepUpStoreOffer.currentStepUpOffer.storeOfferDM;

			if (!IsOfferAvailable(stepUpStoreOfferDM))
			{
				continue;
			}

			offersDict[stepUpStoreOfferDM.offerCategory].Add(stepUpStoreOfferDM);
		}

		// Add all other available StoreOffers
		foreach (StoreOfferDM store in ClientDataModel.current.storeDM.Values)
		{
			if (!IsOfferAvailable(store))
			{
				continue;
			}

			// Offers that belong to a step-up chain are skipped here, so a chain appears at most
			// once, through its current step above.
			if (store.stepUpStoreOffer != null)
			{
				continue;
			}

			offersDict[store.offerCategory].Add(store);
		}

		// Add all available DailyStoreOffers
		foreach (DailyStoreOfferDM daily in ClientDataModel.current.dailyStoreDM.Values)
		{
			if (!IsOfferAvailable(daily))
			{
				continue;
			}
			offersDict[daily.offerCategory].Add(daily);
		}

		ConfigureTable();
	}

	/// <summary>
	/// Sorts each list ascending by baseSortIndex (indices 3, 1, 2 become 1, 2, 3), then rebuilds
	/// every table in its own coroutine.
	/// </summary>
	private void ConfigureTable()
	{
		foreach (OfferCategory category in offersDict.Keys)
		{
			offersDict[category].Sort(delegate(BaseOfferDM a, BaseOfferDM b)
			{ 
				// The difference gives the negative, zero or positive result that Sort expects.
				return a.baseSortIndex - b.baseSortIndex; 
			});

			// Configure UI
			// animate when not offers are config'ed
			StartCoroutine(ConfigureTable(offersDict[category], offersTableRef[category], category == model.category && !assetsLoaded));
		}
	}

	/// <summary>
	/// Regular offers need a known category and their own availability flag; daily offers below
	/// only need a known category.
	/// </summary>
	private bool IsOfferAvailable(StoreOfferDM offer)
	{
		return offersDict.ContainsKey(offer.offerCategory) && offer.IsAvailable;
	}

	private bool IsOfferAvailable(DailyStoreOfferDM offer)
	{
		return offersDict.ContainsKey(offer.offerCategory);
	}

	/// <summary>
	/// Removes the old entries, adds one entry per offer per frame, then lays out the table and
	/// sets the drag margin and the content position.
	/// </summary>
	private IEnumerator ConfigureTable(List<BaseOfferDM> offers, OfferTable table, bool updateNewTag)
	{
		foreach (Transform childTransform in table.container.transform.Cast<Transform>().ToList())
		{
			GameObject childGO = childTransform.gameObject;
			
			// Unparented first because Destroy only takes effect at the end of the frame, and the
			// child would otherwise stay under the container until then.
			childGO.transform.parent = null;
			
			if (Application.isPlaying)
			{
				Destroy(childGO);
			}
			else
			{
				DestroyImmediate(childGO);
			}
		}
		GameObject prefab;
		PrefabProxy prefabProxy;
		StoreListItemController controller;
		float uiWidth;
		foreach (BaseOfferDM offer in offers)
		{
			// Instantiate List Item
			prefabProxy = AssetBundleManager.Instantiate<PrefabProxy>(offer.baseBundleId, offer.baseAssetName);
			
			controller = prefabProxy.gameObjectReference.GetComponent<StoreListItemController>();
			
			uiWidth = controller.uiWidth;
			
			controller.Configure(offer, table.camera);
			// Entry clicks go to PurchaseOffer, which opens the store popup.
			controller.onClickAction = PurchaseOffer;
			
			// Each entry is wrapped in a new parent object at z = -1 with a scroll stop: top
			// margin on vertical tables, otherwise right margin for item offers and left margin
			// for the rest.
			if (table.camera.isVertical)
			{
				// Uniformed square prefabs
				prefab = new GameObject(prefabProxy.gameObjectReference.name);
				prefab.transform.parent = table.container.transform;
				prefab.transform.localPosition = new Vector3(prefab.transform.localPosition.x, prefab.transform.localPosition.y, -1);
				prefab.AddComponent<TransformPositionManager>().scrollPosition = TransformPositionManager.ScrollPosition.STOP_TOP_MARGIN;
			}
			else
			{
				switch (offer.baseCategory)
				{
				case OfferCategory.HERO:
					prefab = new GameObject(prefabProxy.gameObjectReference.name);
					prefab.transform.parent = table.container.transform;
					prefab.transform.localPosition = new Vector3(prefab.transform.localPosition.x, prefab.transform.localPosition.y, -1);
					prefab.AddComponent<TransformPositionManager>().scrollPosition = TransformPositionManager.ScrollPosition.STOP_LEFT_MARGIN;
					break;
				case OfferCategory.ITEM:
					prefab = new GameObject(prefabProxy.gameObjectReference.name);
					prefab.transform.parent = table.container.transform;
					prefab.transform.localPosition = new Vector3(prefab.transform.localPosition.x, prefab.transform.localPosition.y, -1);
					prefab.AddComponent<TransformPositionManager>().scrollPosition = TransformPositionManager.ScrollPosition.STOP_RIGHT_MARGIN;
					break;
				default:
					prefab = new GameObject(prefabProxy.gameObjectReference.name);
					prefab.transform.parent = table.container.transform;
					prefab.transform.localPosition = new Vector3(prefab.transform.localPosition.x, prefab.transform.localPosition.y, -1);
					prefab.AddComponent<TransformPositionManager>().scrollPosition = TransformPositionManager.ScrollPosition.STOP_LEFT_MARGIN;
					break;
				}
			}
			// The entry is placed at the wrapper's origin before the pivot component is added and
			// configured.
			prefabProxy.gameObjectReference.transform.parent = prefab.transform;
			prefabProxy.gameObjectReference.transform.localPosition = new Vector3(0, 0, 0);
			CenterPiboter pivot = prefab.AddComponent<CenterPiboter>();
			pivot.Configure();
			
			// Waits one frame before the next entry, so a long list is built over several frames.
			yield return null;
		}
		
		// Reposition runs after every entry exists, so the bounds read below cover all of them.
		table.container.GetComponent<UITable>().Reposition();
		
		float widthSpace = Mathf.Abs(table.rightEdge.localPosition.x - table.leftEdge.localPosition.x);
		
		float widthBounds = table.container.GetComponent<UITable>().bounds.size.x;
		
		// The margin is how much wider the content is than the space: bounds of 1000 against a
		// space of 800 give 200, and narrower content gives 0.
		table.camera.draggableCameraMargin.x = Mathf.Abs(Mathf.Max(0.0f, widthBounds - widthSpace));
		
		// With tableInitialPos = -400 and bounds 1000, the container goes to x = 400 - 500 = -100.
		table.container.transform.localPosition = new Vector3(-tableInitialPos - (0.5f*widthBounds), tableHeightCorrection, 0);
		
		// Configure Notification Tag
		table.newTag.Configure(offers);

		// If the category is the one we opened the scene with, and we didn't preload it, animate the new contents
		if (updateNewTag)
		{
			table.newTag.UpdateStorage(offers);
		}
	}

	/// <summary>
	/// Advances the tutorial at its offer step, shows the category's tag only while some entry
	/// still has its notification marker active, and opens the store popup; daily entries also pass
	/// their timer refresh.
	/// </summary>
	private void PurchaseOffer(StoreListItemController item)
	{
		if (IsInTutorial)
		{
			TutorialState.Advance();
		}

		OfferTable table = offersTableRef[item.offerDM.baseCategory];
		StoreListItemController[] children = table.container.GetComponentsInChildren<StoreListItemController>();
		table.newTag.gameObject.SetActive(children.Any(i => i.notification.activeInHierarchy));

		System.Action refreshAction = null;
		DailyStoreListItemController dailyItem = item as DailyStoreListItemController;
		if (dailyItem != null)
		{
			refreshAction = dailyItem.UpdateTimer;
		}

		PopupManager.ShowPopup(PopupDataModel.StorePopup(item.offerDM, PurchaseOffer, refreshAction));
	}

	/// <summary>
	/// Called back with the offer and the chosen currency id from the store popup or the gacha
	/// results popup.
	/// </summary>
	private void PurchaseOffer(BaseOfferDM offer, string currencyId)
	{
		AchievementUtils.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NONE;
		// At the tutorial confirm step no purchase request is sent; a hardcoded result goes
		// straight to the animation scene.
		if (!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.Store_PopupConfirm)
		{
			GachaAnimationController.Model animationModel = new GachaAnimationController.Model(TutorialHardcodeManager.PurchaseOffer());
			TutorialState.Advance();
			SceneTransitionManager.PushToScene(SceneRegistry.GachaAnimationScene, animationModel);
			return;
		}
		//purchase the offer for Premium Currency
		IAPManager.instance.PurchaseItem (offer, currencyId, delegate(IAPManager.Result result)
			{
				// The achievement popup stays off while the purchase is open and comes back on for
				// any result except Error, which is also what a cancel reports.
				if (result != IAPManager.Result.Error)
				{
					AchievementUtils.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NORMAL;
				}

				if (result == IAPManager.Result.Error)
				{
				}
				else if (result == IAPManager.Result.RelicLimit)
				{
			// When the relic limit is reached, OK takes the player to the inventory scene.
			PopupManager.ShowPopup(
				PopupDataModel.CancelOk("MaxRelics_PurchaseTitle", "MaxRelics_PurchaseMsg", delegate
					{
					SceneTransitionManager.PushToScene(SceneRegistry.InventoryScene);
					})
				);
				}
				else if (result == IAPManager.Result.TimeExpired)
				{
					PopupManager.ShowPopup(PopupDataModel.Ok("Store_TimeExpiredTitle", "Store_TimeExpiredMessage"));
					// Rebuilds the lists so that offer availability is checked again.
					UpdateUI();
				}
				else
				{
					// Any other result counts as a success: the new store model keeps the current
					// category, the back target and the stage model, and carries the rewards popup
					// to show when the store reopens.
					BankBuyOfferResponseObject response = IAPManager.instance.currentResponse;
					GachaAnimationController.Model animationModel = new GachaAnimationController.Model(response);
					animationModel.previousScene = SceneRegistry.StoreScene;
					Model model = new Model
					{
						category = currentCategory,
						previousScene = this.model.previousScene,
						stageModel = this.model.stageModel,
						gachaResultsModel = PopupDataModel.GachaResultsPopup(response == null ? null : response.rewardItems, offer as StoreOfferDM, false, true, null),
					};
					animationModel.storeModel = model;
					
					SceneTransitionManager.PushToScene(SceneRegistry.GachaAnimationScene, animationModel);
				}
			});
	}

	/// <summary>
	/// Repeated taps on the shown category are ignored; otherwise only the chosen camera is enabled
	/// and that category's offers are recorded as seen.
	/// </summary>
	private void ShowTable(OfferCategory category)
	{
		if (tableShown && currentCategory == category) return;
		tableShown = true;
		currentCategory = category;
		foreach (OfferCategory key in offersTableRef.Keys)
		{
			offersTableRef[key].camera.gameObject.SetActive(currentCategory == key);
		}
		offersTableRef[currentCategory].newTag.UpdateStorage(offersDict[currentCategory]);
	}

	#endregion

	#region CallBacks

	public void OnSpecialButton()
	{
		ShowTable(OfferCategory.SPECIAL);
	}

	public void OnHeroButton()
	{
		ShowTable(OfferCategory.HERO);
	}

	public void OnItemButton()
	{
		ShowTable(OfferCategory.ITEM);
	}

	/// <summary>
	/// Back goes to the event board or to stage selection with its saved model, depending on where
	/// the store was entered from; any other origin uses the base behaviour.
	/// </summary>
	public override void OnBackButton()
	{
		if (model.previousScene == SceneRegistry.ArenaPostBattleHelpScene)
		{
			SWTDEventManager.instance.ReturnToBoard();
		}
		else if (model.previousScene == SceneRegistry.StageSelectionScene)
		{
			SceneTransitionManager.PopToScene(SceneRegistry.StageSelectionScene, model.stageModel);
		}
		else
		{
			base.OnBackButton();
		}
	}
	#endregion
}
