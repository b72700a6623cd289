/*
 * Drives the hero collection screen for the player's current force side. It lists every hero
 * definition of that side, marks which ones the player owns, and shows the selected hero's stats,
 * skill tiers, relics and upgrade cost. Start waits for the online state, builds the lists, picks
 * which hero to show first and fills the table. Clicks, upgrades and navigation then go through
 * OnHeroSelected. Relic edits are kept locally in currentRelics, and EquipRelics sends them to the
 * server before the screen switches hero or leaves. In EQUIP mode the screen also adds or removes
 * the shown hero from the current deck.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class GachaController : SceneController {
	/// <summary>
	/// Key looked up in generalAssetsDM for the sale banner asset that gachaSaleProxy loads.
	/// </summary>
	private const string saleAssetId = "gachaSaleAsset";
	/// <summary>
	/// These are static, so they outlive this controller and are read again by the next Start. Each
	/// force side keeps its own last clicked hero definition id.
	/// </summary>
	private static string lastSelectedHeroIdLight;
	private static string lastSelectedHeroIdDark = null;
	
	public enum ModelType { GACHA, GACHA_SHOP, EQUIP }
	public new class Model : SceneModel {
		public GachaController.ModelType type;
		public GachaController.HeroOwned heroOwned;
		public HeroInstance selectedHero;
	}
	
	public class HeroOwned {
		public HeroDM heroDM;
		public HeroInstance heroInstance;
	}

	/// <summary>
	/// Copied from the user profile in UpdateLists. Every list here is filtered by this side.
	/// </summary>
	private ForceSide currentForceSide;

	//* LIST ELEMENTS
	public ScrollableList table;
	public UILabel heroesQuantityLabel;

	//* HERO INFO
	public UILabel nameLabel;
	
	public UILabel levelLabel;
	public UILabel descriptionLabel;
	public UILabel typeLabel;

	public UILabel upgradeCostLabel;
	public UIButton editHeroButton;
	public UIButton upgradeButton;
	public GameObject maxLevelButton;
	public UISprite xpBar;
	public AudioClip xpBarSfx;
	
	public UILabel skillNameLabel;
	public UILabel skillLevelLabel;
	public GameObject skillMaxLevelLabel;
	public RelicSlotController[] relicSlots;

	public GameObject gachaStoreButton;
	public PrefabProxy gachaSaleProxy;
	public GameObject specialOfferButton;
	public TimerController specialOfferTimerController;

	//* HERO SELECTION
	public UIButton selectHeroButton;
	public UILabel selectHeroLabel;

	public PrefabProxy prefabProxy;
	public HeroUpgradeEffect upgradeHeroEffect;
	public GachaHeroSkillTiers heroSkillTiers;

	public GameObject leftArrowSprite;
	public GameObject rightArrowSprite;

	public float animationTime;
	public HomeButtonController homeButton;

	//* MODEL
	private Model model;
	/// <summary>
	/// Holds one entry per hero definition of the current side; heroInstance is null when the hero
	/// is not owned. The table rows map one to one to this list's indices.
	/// </summary>
	private List<HeroOwned> heroList;
	/// <summary>
	/// Holds only the owned hero instances of the current side. heroList entries reference these
	/// same objects, which GetFirstHeroInstance relies on.
	/// </summary>
	private List<HeroInstance> ownedHeroes;
	/// <summary>
	/// Cached by OnHeroSelected for the shown hero. It is -1 when the hero is at its level cap.
	/// </summary>
	private int heroUpgradeCost;

	// Relics
	private List<RelicEquipSlot> originalRelics;
	/// <summary>
	/// Starts as a copy of originalRelics. The relic popup replaces it, and HaveRelicsChanged
	/// compares the two to decide whether EquipRelics must call the server.
	/// </summary>
	private List<RelicEquipSlot> currentRelics;
	private AudioManager.RepeatingSfx currentlyPlayingSfx;

	// Upgrading hero
	private IEnumerator upgradeHeroCoroutine;
	/// <summary>
	/// Set only while UpgradeHeroCoroutine is past its null check. IsHeroUpgradeCoroutineRunning
	/// reads it to cut the upgrade animation short.
	/// </summary>
	private bool upgradeHeroCoroutineRunning;
	private Tweener upgradeHeroTweener;

	/// <summary>
	/// The relic lists are created before the online wait, so they exist even if the wait takes
	/// several frames.
	/// </summary>
	private IEnumerator Start() {
		originalRelics = new List<RelicEquipSlot>();
		currentRelics = new List<RelicEquipSlot>();

		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
		UpdateLists ();
		
		model = sceneModel as Model;

		if (model == null) {
			model = new Model ();
			model.type = ModelType.GACHA;
		}

		// A passed heroOwned is kept only in the else branch, and only by matching it to an entry
		// of the freshly built heroList. UpdateTable uses IndexOf, which compares references, so
		// model.heroOwned must be an element of heroList.
		if (model.heroOwned == null) {	
			// Owned some champions
			if (ownedHeroes.Count > 0) {
				// In EQUIP mode with no hero given, the first owned hero that is not in the deck
				// is chosen. If all owned heroes are in the deck, the last selected hero is used
				// instead.
				if(model.type == ModelType.EQUIP && model.selectedHero == null) {
					// If we are in equip champ and dont have a selected hero first owned unowned champ
					model.heroOwned = heroList.Find(item => item.heroInstance != null && !Singleton<UserProfileManager>.instance.userProfile.IsHeroInCurrentDeck(item.heroInstance));
					if(model.heroOwned == null) {
						model.heroOwned = GetLastSelectedHero(currentForceSide);
					}
				} else if(model.type == ModelType.EQUIP) {
					// KNOWN FOR SURE THAT THE HERO IS ALREADY EQUIPPED DIRECTLY FROM HOME
					model.heroOwned = heroList.Find(item => item.heroInstance != null && item.heroInstance.id == model.selectedHero.id);	
				} else if ((currentForceSide == ForceSide.LIGHT_SIDE && !string.IsNullOrEmpty(lastSelectedHeroIdLight)) ||
				           (currentForceSide == ForceSide.DARK_SIDE && !string.IsNullOrEmpty(lastSelectedHeroIdDark))) { 
					// We are in Gacha or GachaStore
					// Last message has heroDM
					model.heroOwned = GetLastSelectedHero(currentForceSide);
				} else {
					// We are in Gacha or GachaStore and havent selected any hero;
					model.heroOwned = GetFirstHeroInstance();
				}
				
			// Zero champions owned
			} else {
				// With nothing owned, the first definition is shown as a locked, unowned hero.
				model.heroOwned = heroList [0];
			}
		} else {
			// Get existing model
			var hero = model.heroOwned;
			// Finds the heroList entry with the same instance id as the passed hero. If none
			// matches, the passed object is kept, and IndexOf in UpdateTable will not find it.
			foreach (var item in heroList) {
				if(item.heroInstance == null) continue;

				if(item.heroInstance.id != hero.heroInstance.id) continue;

				model.heroOwned = item;
				break;
			}
		}

		// UpdateTable also calls OnHeroSelected, so every label is filled before the buttons below
		// are rearranged.
		UpdateTable ();

		//* Controls visibility of equip hero button.
		selectHeroButton.gameObject.SetActive(model.type == ModelType.EQUIP);
		
		// Outside EQUIP mode the select button is hidden. The special offer button takes the store
		// button's place, and the store button moves into the select button's place.
		if(model.type != ModelType.EQUIP) {
			specialOfferButton.transform.localPosition = gachaStoreButton.transform.localPosition; // Move button to the left
			 
			// Switching the position of the select hero button and the gacha store button
			gachaStoreButton.transform.localPosition = selectHeroButton.transform.localPosition; // Move button to the left
		}
		
		// Sale of crystals
		if(ClientDataModel.current.IsFeatureEnabled(FeatureType.GACHA_SALE)) {
			// Only the first offer with a valid sale cost for the current side is used; the loop
			// stops there. The flag records whether any offer matched, even when the banner asset
			// is missing.
			bool gachaSaleEnabled = false;
			foreach (GachaOfferDM gachaData in ClientDataModel.current.heroStoreDM.Values) {
				if(!gachaData.HasValidSaleCost()) continue;
				if(gachaData.forceSide != Singleton<UserProfileManager>.instance.userProfile.currentSide) continue;
				
				AssetScreenDM assetData = ClientDataModel.current.generalAssetsDM.TryGetValue(saleAssetId);
				if(assetData == null) {
					Log.Warning("GachaController: Couldn't find sale asset!!!!!");
				} else {
					StartCoroutine (gachaSaleProxy.ChangeAssetCoroutine (assetData.assetName, assetData.bundleId));
				}
				
				gachaSaleEnabled = true;
				break;
			}
			
			if(!gachaSaleEnabled) {
				Log.Warning("GachaController: Sale feature is enabled but no available sale was found.");
			}
		}

		// Update hides this button again as soon as the first time purchase manager reports it is
		// inactive.
		specialOfferButton.SetActive(FirstTimePurchaseManager.instance.isActive()); // Gacha popup will activate button on hide
		
		if(FirstTimePurchaseManager.instance.isActive()) {
			specialOfferTimerController.SetEndTime(FirstTimePurchaseManager.instance.endTimeMilliseconds);
			specialOfferTimerController.additionalText = AppLocalization.instance.Get("UI_Timer_ExpiresIn");
		}

		// GACHA_SHOP opens the gacha popup right away, on top of the normal screen.
		if(model.type == ModelType.GACHA_SHOP) {
			OnGachaButton();
		}
	}

	/// <summary>
	/// Compares instance references with ownedHeroes[0], so this expects at least one owned hero.
	/// </summary>
	private HeroOwned GetFirstHeroInstance() {
		var firstHeroInstance = heroList.Find(h => h.heroInstance == ownedHeroes[0]);
		return firstHeroInstance;
	}

	/// <summary>
	/// For a side other than light or dark, the id is empty, nothing matches, and the first owned
	/// hero is returned.
	/// </summary>
	private HeroOwned GetLastSelectedHero(ForceSide side) {
		HeroOwned heroOwned = null;
		string heroIdToCheck = 
			side == ForceSide.LIGHT_SIDE ? lastSelectedHeroIdLight :
			side == ForceSide.DARK_SIDE ? lastSelectedHeroIdDark :
			string.Empty;

		// Matches by definition id, since only the definition id is remembered across visits.
		heroOwned = heroList.Find(w => (w.heroDM != null) && w.heroDM.id == heroIdToCheck);

		if(heroOwned == null) {
			Log.Warning("Last selected hero is no longer present in heroOwned list?: HeroId{0}", heroIdToCheck);
			heroOwned = GetFirstHeroInstance();
		}

		return heroOwned;
	}

	/// <summary>
	/// Rebuilds both lists from the profile and the client data. Every HeroOwned object is new, so
	/// references held from before the call no longer match.
	/// </summary>
	private void UpdateLists() {
		heroList = new List<HeroOwned>();
		currentForceSide = Singleton<UserProfileManager>.instance.userProfile.currentSide;

		// The profile's hero dictionary is copied into a new list before filtering, so the profile
		// itself is not changed.
		ownedHeroes = new List<HeroInstance>(Singleton<UserProfileManager>.instance.userProfile.heroes.Values);
		ownedHeroes = ownedHeroes.FindAll(hero => hero.heroDM.forceSide == currentForceSide);

		// heroList follows the iteration order of heroesDM, and the table rows follow the same
		// order.
		foreach (var kv in ClientDataModel.current.heroesDM) {
			if(kv.Value.forceSide != currentForceSide) continue;

			HeroInstance heroInstance = ownedHeroes.Find(item => item.heroDM.id == kv.Value.id);
			HeroOwned owned = new HeroOwned() { heroDM = kv.Value, heroInstance = heroInstance };
			heroList.Add(owned);
		}

		// The label parameters are the menu title, the owned count and the total count for the
		// side.
		heroesQuantityLabel.SetLocalizationParameters(new object[]{ AppLocalization.instance.Get("UI_Heroes_Menu_Button"), ownedHeroes.Count, heroList.Count});

	}

	/// <summary>
	/// Registers the row callback, reloads all rows and scrolls to the shown hero, then refreshes
	/// the detail panel. CleanUpgradingHeroStuff calls it too, to redraw after a level up.
	/// </summary>
	private void UpdateTable() {
		table.SetConfigureInstanceDelegate (ConfigureInstance);
		table.ReloadData (heroList.Count);

		// IndexOf gives -1 if model.heroOwned is not an element of heroList.
		int pos = heroList.IndexOf (model.heroOwned);
		table.GotoListItem (pos, true);

		OnHeroSelected ();
	}

	/// <summary>
	/// The arrows are shown only while the list can still scroll in that direction.
	/// </summary>
	private void Update() {
		if (table != null) {
			leftArrowSprite.SetActive(!table.IsOnBeginningPosition());
			rightArrowSprite.SetActive(!table.IsOnEndPosition());
		} else {
			leftArrowSprite.SetActive(false);
			rightArrowSprite.SetActive(false);
		}


		if(!FirstTimePurchaseManager.instance.isActive()) {
			specialOfferButton.SetActive(false);
		}
	}

	/// <summary>
	/// Resets both relic lists, so any unsent relic edits for the previous hero are dropped.
	/// Callers that must keep them go through EquipRelics first.
	/// </summary>
	private void OnHeroSelected() {
		originalRelics.Clear();
		currentRelics.Clear();
		// Stops coroutines this controller started, such as an earlier hero model load, before a
		// new one is started at the end.
		StopAllCoroutines();

		var owned = model.heroOwned;
		
		nameLabel.text = owned.heroDM.name;
		descriptionLabel.text = owned.heroDM.attackDescription;
		
		string key = null;
		// An attack type outside these five leaves the key null.
		switch (owned.heroDM.attackType) {
			case AttackType.MELEE    : key = "Gacha_Melee"; break;
			case AttackType.RANGE    : key = "Gacha_Range"; break;
			case AttackType.PULSE    : key = "Gacha_Pulse"; break;
			case AttackType.ARTILLERY: key = "Gacha_Artillery"; break;
			case AttackType.RAY      : key = "Gacha_Ray"; break;
		}

		typeLabel.text = AppLocalization.instance.Get(key);

		HeroInstance heroInstance = owned.heroInstance;

		heroSkillTiers.Configure(heroInstance);

		if(heroInstance == null) {
			editHeroButton.isEnabled = false;
			levelLabel.gameObject.SetActive (false);
			xpBar.gameObject.SetActive (false);
			upgradeButton.gameObject.SetActive (false);
			maxLevelButton.SetActive (false);
			skillNameLabel.text = string.Empty;
			skillLevelLabel.gameObject.SetActive (false);
			skillMaxLevelLabel.SetActive (false);
			selectHeroButton.gameObject.SetActive(false);
		} else {
			editHeroButton.isEnabled = true;
			
			levelLabel.gameObject.SetActive (true);
			levelLabel.SetLocalizationParameters (new object[]{heroInstance.level, heroInstance.actualLevelCap, heroInstance.maxLevelCap});
			xpBar.gameObject.SetActive (true);

			skillNameLabel.text = heroInstance.skillDM.name;

			// -1 means the hero is at its level cap. Then the max level marker replaces the
			// upgrade button and the XP bar is drawn full.
			heroUpgradeCost = GetHeroLevelUpCost (heroInstance);
			upgradeCostLabel.text = heroUpgradeCost.ToString ();
			upgradeButton.gameObject.SetActive (heroUpgradeCost >= 0);
			maxLevelButton.SetActive(heroUpgradeCost < 0);

			if (heroUpgradeCost < 0) {
				xpBar.fillAmount = 1;
			} else {
				SetXpBar (heroInstance.level, heroInstance.xp);
			}

			// The pair holds the skill level as Key and the progress as Value; a Value of 1 or
			// more counts as maxed.
			KeyValuePair<int, float> skillProgress = heroInstance.skillProgress;
			skillLevelLabel.gameObject.SetActive(skillProgress.Value < 1);
			skillMaxLevelLabel.SetActive(skillProgress.Value >= 1);

			if(skillProgress.Value < 1) {
				int skillLevel = skillProgress.Key;
				skillLevelLabel.SetLocalizationParameters(new object[]{skillLevel});
			}
			
			// Both lists get the same slots, so HaveRelicsChanged returns false until the relic
			// popup changes currentRelics.
			originalRelics.AddRange(heroInstance.relics);
			currentRelics.AddRange(heroInstance.relics);
			UpdateRelicUI();

			// The button can be used to equip a hero that is not in the deck, or to unequip the
			// hero the screen was opened for. It is disabled for any other hero that is already in
			// the deck.
			if(model.type == ModelType.EQUIP) {
				selectHeroButton.gameObject.SetActive(true);
				bool inDeck = Singleton<UserProfileManager>.instance.userProfile.IsHeroInCurrentDeck(heroInstance);
			if(!inDeck) {
					selectHeroButton.isEnabled = true;
					selectHeroLabel.text = AppLocalization.instance.Get("PrebattleCharacter_Select");
				} else if (model.selectedHero != null && heroInstance.id == model.selectedHero.id) {
					selectHeroButton.isEnabled = true;
					selectHeroLabel.text = AppLocalization.instance.Get("PrebattleCharacter_Unselect");
				} else {
					selectHeroButton.isEnabled = false;
					selectHeroLabel.text = AppLocalization.instance.Get("PrebattleCharacter_AlreadyEquipped");
				}
			}
		}
		// The hero model loads for owned and unowned heroes alike.
		StartCoroutine (prefabProxy.ChangeAssetCoroutine (model.heroOwned.heroDM.metaGameAsset, model.heroOwned.heroDM.metaGameBundleId));
	}

	private void UpdateRelicUI() {
		foreach(RelicSlotController slot in relicSlots) {
			// A slot with no relic at its index is configured with null, which clears it.
			RelicEquipSlot relicSlot = currentRelics.Find(e => e.position == slot.index);
			slot.ConfigureSlot(relicSlot == null ? (RelicDM)null : relicSlot.relicDM);
		}
	}

	/// <summary>
	/// Called by the table for each visible row, with pos as the index into heroList.
	/// </summary>
	private void ConfigureInstance(Transform t, int pos) {
		GachaListItemController controller = t.GetComponent<GachaListItemController>();
		controller.Configure(heroList[pos], OnHeroClicked);
	}

	/// <summary>
	/// If an upgrade animation is running, the first click only cuts it short and does not switch
	/// hero.
	/// </summary>
	private void OnHeroClicked(HeroOwned heroOwned) {
		if(IsHeroUpgradeCoroutineRunning()) return;
		// Pending relic edits for the current hero are sent first. The switch happens in the
		// callback, after any server reply.
		EquipRelics(() => {
			model.heroOwned = heroOwned;

			if(currentForceSide == ForceSide.LIGHT_SIDE) {
				lastSelectedHeroIdLight = heroOwned.heroDM.id;
			} else if (currentForceSide == ForceSide.DARK_SIDE) {
				lastSelectedHeroIdDark = heroOwned.heroDM.id;
			}

			OnHeroSelected();
		});
	}

	public void OnUpgradeButton() {
		if(IsHeroUpgradeCoroutineRunning()) return;

		// Checks the player's hard currency against the cost cached by OnHeroSelected; for
		// example, 40 currency and a cost of 50 gives -10, which opens the not-enough-currency
		// flow.
		int resFinal = Singleton<UserProfileManager>.instance.userProfile.hardCurrentyAmount - heroUpgradeCost;
		if (resFinal < 0) {
			Singleton<IAPManager>.instance.ShowNotEnoughtHardCurrency();
		} else {
			// The upgrade starts only when the player confirms the popup.
			PopupManager.ShowPopup(
				PopupDataModel.CancelOk(
					AppLocalization.instance.Get("TowerUpgrade_LevelUp"), 
					string.Format(AppLocalization.instance.Get("TowerUpgrade_LevelUp_Msg") , heroUpgradeCost),
					() => {
						upgradeHeroCoroutine = UpgradeHeroCoroutine();
						StartCoroutine(upgradeHeroCoroutine);
					}
				)
			);
		}
	}

	/// <summary>
	/// This check has a side effect. When an upgrade is animating, it stops the coroutine, stops
	/// the sound and tween and plays the level-up effect right away, then reports true so the
	/// caller skips its own action.
	/// </summary>
	private bool IsHeroUpgradeCoroutineRunning() {
		if(!upgradeHeroCoroutineRunning) return false;

		StopCoroutine(upgradeHeroCoroutine);
		CleanUpgradingHeroStuff(true);

		upgradeHeroCoroutineRunning = false;
		return true;
	}
	
	/// <summary>
	/// Sends the upgrade to the server, waits for the reply, stores the new hero instance,
	/// refreshes currency, then fills the XP bar with a looping sound before the cleanup redraws
	/// the screen.
	/// </summary>
	private IEnumerator UpgradeHeroCoroutine() {
		if(model.heroOwned.heroInstance == null) {
			Log.Error("Can't level up a NULL champion!!!!");
			yield break;
		}

		// This is set only after the null check, so an early exit never leaves the flag set.
		upgradeHeroCoroutineRunning = true;
		
		string heroInstanceId = model.heroOwned.heroInstance.id;
		HeroInstance oldHero = Singleton<UserProfileManager>.instance.userProfile.heroes [heroInstanceId];

		// The callback only sets this flag; the loop below checks it once per frame. The response
		// itself is not read, and the updated hero is read from the profile afterwards.
		bool ready = false;
		Singleton<SessionManager>.instance.UpgradeHero (heroInstanceId, response => {
			ready = true;
		});
		while (!ready) {
			yield return null;
		}

		// The button is re-enabled in CleanUpgradingHeroStuff.
		upgradeButton.isEnabled = false;

		// The profile entry is read again after the reply, and the new instance replaces the old
		// one in the model.
		HeroInstance newHero = Singleton<UserProfileManager>.instance.userProfile.heroes [heroInstanceId];
		Singleton<UserProfileManager>.instance.userProfile.CacheHeroStats();
		Reporting.HeroFastLevelUpEvent(oldHero, newHero, heroUpgradeCost);
		model.heroOwned.heroInstance = newHero;

		yield return StartCoroutine (Singleton<IAPManager>.instance.UpdateHardCurrency ());

		currentlyPlayingSfx = Singleton<AudioManager>.instance.PlayRepeatingSfx (xpBarSfx);
		// Animates the bar from its current fill to full over animationTime seconds.
		upgradeHeroTweener = HOTween.To (xpBar, animationTime, "fillAmount", 1f);
		yield return StartCoroutine(upgradeHeroTweener.WaitForCompletion());

		// Shows the level-up effect and calls UpdateTable, which redraws the panel with the new
		// level and cost.
		CleanUpgradingHeroStuff(true);

		upgradeHeroCoroutineRunning = false;
	}

	/// <summary>
	/// Can be called more than once. The sound is stopped only if present, and the tween is killed
	/// only while unfinished. The flag decides whether the UI is refreshed; OnDestroy passes false.
	/// </summary>
	private void CleanUpgradingHeroStuff(bool showUpgradeHeroEffect) {
		if(currentlyPlayingSfx != null) {
			currentlyPlayingSfx.Stop();
			currentlyPlayingSfx = null;
		}

		if(upgradeHeroTweener != null && !upgradeHeroTweener.isComplete) {
			upgradeHeroTweener.Kill();
		}

		if(showUpgradeHeroEffect) {
			upgradeHeroEffect.ShowEffect (HeroUpgradeEffect.EffectType.HeroLvUp);
			UpdateTable ();
			upgradeButton.isEnabled = true;
		}
	}

	/// <summary>
	/// The cost is read from the table entry for the next level. For example, a hero at level 4
	/// with cap 10 reads the entry keyed "5", and a hero at level 10 with cap 10 returns -1.
	/// </summary>
	private int GetHeroLevelUpCost(HeroInstance hero) {
		if (hero.level == hero.actualLevelCap) {
			return -1;
		} else {
			return ClientDataModel.current.heroesXPRequirementsDM[(hero.level + 1).ToString()].hardCurrencyCost;
		}
	}

	/// <summary>
	/// Fills the bar with the hero's progress between the XP of its current level and of the next
	/// level.
	/// </summary>
	private void SetXpBar(int level, int xp) {
		int xpx = HeroInstance.LevelToXp (level);
		int xpy = HeroInstance.LevelToXp (level + 1);

		// For example, if LevelToXp gives 100 for the current level and 200 for the next, an xp of
		// 150 gives (150-100)/(200-100) = 0.5.
		xpBar.fillAmount = 1f * (xp - xpx) / (1f * (xpy - xpx));
	}

	/// <summary>
	/// Opens the detail scene for the shown instance, after pending relic edits are sent.
	/// </summary>
	public void OnHeroDetail() {
		if(IsHeroUpgradeCoroutineRunning()) return;

		EquipRelics (() => {
			SceneTransitionManager.PushToScene (SceneRegistry.ChampionDetailsScene,
				new ChampionDetailsController.Model () {
					selectedHero = model.heroOwned.heroInstance
				}
			);
		});
	}

	public void OnSpecialOfferButton() {
		Reporting.FTUP(null, Reporting.ClickType.OPEN);
		PopupManager.ShowPopup (PopupDataModel.EmptyModel (SceneRegistry.FirstTimePurchasePopup));
	}

	/// <summary>
	/// Both branches send relic edits when the popup's callback runs. EQUIP mode also passes the id
	/// of the hero the screen was opened for, if there is one.
	/// </summary>
	public void OnGachaButton() {
		if(model.type == ModelType.EQUIP) {
			string selectedHero = model.selectedHero == null ? null : model.selectedHero.id;
			PopupManager.ShowPopup(
				PopupDataModel.GachaPopUp(
					() => {
						EquipRelics();
					}, GachaPopUpController.ModeType.FROM_EQUIP, selectedHero
				)
			);
		} else {
			PopupManager.ShowPopup(
				PopupDataModel.GachaPopUp(
					() => {
						EquipRelics();
					}, GachaPopUpController.ModeType.NORMAL, null
				)
			);
		}
	}

	/// <summary>
	/// After updating the deck, leaves through OnBackButton, which also sends any pending relic
	/// edits.
	/// </summary>
	public void OnEquipButton() {
		var selected = model.heroOwned.heroInstance;

		bool inDeck = Singleton<UserProfileManager>.instance.userProfile.IsHeroInCurrentDeck(selected);
		
		// Choosing the same hero the screen was opened for, while it is in the deck, removes it.
		// Any other choice puts the shown hero in the deck in place of that hero.
		if(inDeck && selected.id == model.selectedHero.id) {
			ChangeHero(null);
		} else {
			ChangeHero(selected);
		}

		OnBackButton();
	}

	/// <summary>
	/// Removes the originally selected hero's id first, then adds the new hero, so the swap keeps
	/// the deck size. A null newHero only removes.
	/// </summary>
	private void ChangeHero(HeroInstance newHero) {
		UserProfile userProfile = Singleton<UserProfileManager>.instance.userProfile;
		if(model.selectedHero != null) {
			userProfile.currentDeck.Remove(model.selectedHero.id);
		}
		
		if(newHero != null) {
			userProfile.currentDeck.Add(newHero.id, newHero);
		}
	}
	
	/// <summary>
	/// The slot index is read from the component on the clicked button.
	/// </summary>
	public void OnRelicClicked() {
		if(IsHeroUpgradeCoroutineRunning()) return;

		RelicSlotController controller = UIButton.current.GetComponent<RelicSlotController>();
		OnRelicButton(controller.index);
	}
	
	/// <summary>
	/// Unowned heroes have no relics to edit.
	/// </summary>
	protected void OnRelicButton(int index) {
		if(IsHeroUpgradeCoroutineRunning()) return;
		
		var owned = model.heroOwned;
		HeroInstance selected = owned.heroInstance;
		if(selected == null) return;
		PopupManager.ShowPopup(
			PopupDataModel.RelicSelectionModel(selected.heroId, selected.level, index, RelicType.HERO, currentRelics,
			                                   (List<RelicEquipSlot> relics) => {
				// The chosen list is kept only locally until EquipRelics sends it.
				currentRelics = relics;
				UpdateRelicUI();
			})
		);
	}

	/// <summary>
	/// The scene is left only after relic edits, if any, are sent.
	/// </summary>
	public override void OnBackButton() {
		EquipRelics(base.OnBackButton);
	}

	public void OnHomeButton() {
		EquipRelics(homeButton.OnHomeButton);
	}

	/// <summary>
	/// With no changes, the callback runs at once. Otherwise it runs only inside the server
	/// callback, after the profile and the model hold the updated hero instance.
	/// </summary>
	private void EquipRelics(Action cb = null) {
		// This requires an owned hero. Relic lists are filled only for owned heroes, so an unowned
		// hero always reports no change.
		if(HaveRelicsChanged()) {
			//We replace the changed heroInstance
			string heroInstanceId = model.heroOwned.heroInstance.id;
			// Sends the whole currentRelics list for the hero, not only the changed slots.
			Singleton<SessionManager>.instance.HeroEquipRelic(heroInstanceId, currentRelics, (resp) => {
				UserProfile userProfile = Singleton<UserProfileManager>.instance.userProfile;
				Reporting.HeroEquipRelicsEvent(userProfile.heroes[heroInstanceId]);
				Reporting.HeroRelicList();

				foreach (RelicEquipSlot relic in currentRelics) {
					userProfile.relics[relic.relicId].equipped = false;
				}

				userProfile.UpdateHeroEquipment(heroInstanceId);
				model.heroOwned.heroInstance = userProfile.heroes[heroInstanceId];
				if(cb != null) cb();
			});
		} else {
			if(cb != null) cb();
		}
	}

	protected bool HaveRelicsChanged() {
		// The check is by position: the same relics in another order count as a change.
		if(originalRelics.Count != currentRelics.Count) return true;
		
		for (int i = 0; i < originalRelics.Count; i++) {
			if(!RelicEquipSlot.Equals(originalRelics[i], currentRelics[i])) return true;
		}
		
		return false;
	}
	/// <summary>
	/// Passes false so the sound and tween stop without touching UI that is being destroyed.
	/// </summary>
	private void OnDestroy() {
		CleanUpgradingHeroStuff(false);
	}
}
