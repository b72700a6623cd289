/*
 * Shows the tower upgrade screen. After waiting for online, it builds or restores a scene model
 * holding each tower class's relic slots as loaded and as edited, plus the faction being viewed.
 * It configures the tower icons, where selecting one pushes the tower detail scene with the same
 * model, and it fills the level and XP display. Update derives the shown XP from the bar fill each
 * frame. Leaving through back or home first compares the two relic sets; if they differ, it
 * reports the change and sends the equip request, and navigation continues only from that
 * request's response.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TowerUpgradeController : SceneController {
	public TowerUpgradeIcon[] icons;
	public UILabel titleLabel;
	public UILabel levelLabel;
	public UILabel currentLevelLabel;
	public UILabel levelProgressLabel;
	public GameObject maxLevelLabel;
	public UILabel changeFactionLabel;
	public UISprite xpBarSprite;
	public UILabel xpLabel;
	public HomeButtonController homeButton;

	public float animationBarDuration = 4f;

	/// <summary>
	/// The model is passed to TowerDetailScene and comes back through CurrentSceneDM, so relic
	/// edits made there survive the round trip.
	/// </summary>
	Model model;
	int upgradeCost;
	int currentLvlMinXp;
	int nextLvlMinXp;

	IEnumerator Start() {
		yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());

		model = new Model();
		Model m = SceneTransitionManager.CurrentSceneDM as Model;
		if (m == null) {
			model.originalRelics = new Dictionary<TowerClass, List<RelicEquipSlot>>();
			model.currentRelics = new Dictionary<TowerClass, List<RelicEquipSlot>>();

			foreach (TowerClass towerClass in Enum.GetValues(typeof(TowerClass))) {
				List<RelicEquipSlot> relic = Singleton<UserProfileManager>.instance.userProfile.GetTowerRelicByClass(towerClass);
				model.originalRelics.Add(towerClass, relic);
				// Each current list is a new list holding the same slot references, so adding or
				// removing slots leaves originalRelics unchanged for HaveRelicsChanged.
				model.currentRelics.Add(towerClass, new List<RelicEquipSlot>(relic));
			}

			model.persistedFaction = Singleton<UserProfileManager>.instance.userProfile.lastFactionPlayed;
		} else {
			model.originalRelics = m.originalRelics;
			model.currentRelics = m.currentRelics;
			model.currentTower = m.currentTower;
			model.persistedFaction = m.persistedFaction;
		}

		titleLabel.text = LocalizeFactionLabel(model.persistedFaction);
		changeFactionLabel.SetLocalizationParameters(LocalizeFactionLabel(model.persistedFaction, true));

		foreach (TowerUpgradeIcon icon in icons) {
			icon.Configure(ClientDataModel.current.baseTowers[icon.towerClass], model.persistedFaction, true, t => {
				model.currentTower = t;
				SceneTransitionManager.PushToScene(SceneRegistry.TowerDetailScene, model);
			});
		}

		UpdateUI();
	}

	/// <summary>
	/// An upgradeCost below zero marks the maximum level: the max label shows and the bar is full.
	/// </summary>
	private void UpdateUI() {
		upgradeCost = GetUpgradeCost();

		UserProfile profile = Singleton<UserProfileManager>.instance.userProfile;
		ForceSideTowers towers = profile.towers[profile.currentSide];

		int myLevel = towers.level;
		int towerMaxLevel = ClientDataModel.current.entitiesControlVarsDM.towersMaxLevel;

		levelProgressLabel.SetLocalizationParameters(towers.level, towerMaxLevel);
		currentLevelLabel.SetLocalizationParameters(myLevel);
		levelLabel.SetLocalizationParameters(myLevel);

		currentLvlMinXp = ForceSideTowers.LevelToXp(myLevel);

		maxLevelLabel.SetActive(upgradeCost < 0);
		if (upgradeCost >= 0) {
			nextLvlMinXp = ForceSideTowers.LevelToXp(myLevel + 1);
			// Progress within the level: with a level minimum of 100, a next minimum of 250 and
			// 175 XP, the fill is 0.5.
			float xpProgress = (1f * towers.xp - currentLvlMinXp) / (1f * nextLvlMinXp - currentLvlMinXp);
			xpBarSprite.fillAmount = xpProgress;
		} else {
			nextLvlMinXp = currentLvlMinXp;
			xpBarSprite.fillAmount = 1f;
		}
	}

	void Update() {
		// Inverts the fill back into XP: a fill of 0.5 over 100 to 250 shows 175 of 250. At max
		// level the range is zero, so the level minimum is shown.
		int currentXp = Mathf.RoundToInt(xpBarSprite.fillAmount * (nextLvlMinXp - currentLvlMinXp)) + currentLvlMinXp;
		xpLabel.SetLocalizationParameters(currentXp, nextLvlMinXp);
	}

	public override void OnBackButton() {
		OnSceneChange(base.OnBackButton);
	}

	public void OnHomeButton() {
		OnSceneChange(homeButton.OnHomeButton);
	}

	/// <summary>
	/// Swaps REBELS with REPUBLIC and EMPIRE with SEPARATISTS, and leaves any other value
	/// unchanged. Only the model and the icons change here, not the profile.
	/// </summary>
	public void OnChangeFactionButton() {
		Faction nextSide = model.persistedFaction;
		switch (model.persistedFaction) {
			case Faction.REBELS: nextSide = Faction.REPUBLIC;break;
			case Faction.REPUBLIC: nextSide = Faction.REBELS;break;
			case Faction.EMPIRE: nextSide = Faction.SEPARATISTS;break;
			case Faction.SEPARATISTS: nextSide = Faction.EMPIRE;break;
		}
		model.persistedFaction = nextSide;
		titleLabel.text = LocalizeFactionLabel(model.persistedFaction);
		changeFactionLabel.SetLocalizationParameters(LocalizeFactionLabel(model.persistedFaction, true));

		foreach (TowerUpgradeIcon icon in icons) {
			icon.ChangeFaction(model.persistedFaction);
		}
	}

	/// <summary>
	/// When relics changed, cb runs only inside the server response. Before that, every relic in
	/// currentRelics is marked unequipped in the profile and the tower equipment is then updated.
	/// </summary>
	void OnSceneChange(System.Action cb) {
		if (HaveRelicsChanged()) {
			Reporting.TowerEquipRelicsEvent(model.originalRelics, model.currentRelics);
			Reporting.TowerRelicList();

			Singleton<SessionManager>.instance.TowerEquipRelic(model.currentRelics, (resp) => {
				UserProfile profile = Singleton<UserProfileManager>.instance.userProfile;
				foreach (List<RelicEquipSlot> list in model.currentRelics.Values) {
					foreach (RelicEquipSlot slot in list) {
						profile.relics[slot.relicId].equipped = false;
					}
				}

				profile.UpdateTowerEquipment(ForceSide.NONE);

				cb();
			});
		} else {
			cb();
		}
	}

	/// <summary>
	/// The count pass runs first, so the indexed pass can read currentRelics at every index of the
	/// original list. Slot order matters: the same slots in a different order count as changed.
	/// </summary>
	bool HaveRelicsChanged() {
		foreach (TowerClass towerClass in Enum.GetValues(typeof(TowerClass))) {
			if (model.originalRelics[towerClass].Count != model.currentRelics[towerClass].Count) {
				return true;
			}
		}

		foreach (TowerClass towerClass in Enum.GetValues(typeof(TowerClass))) {
			List<RelicEquipSlot> oriRelic = model.originalRelics[towerClass];
			for (int i = 0; i < oriRelic.Count; i++) {
				RelicEquipSlot oldSlot = oriRelic[i];
				RelicEquipSlot lastSlot = model.currentRelics[towerClass][i];
				if (!RelicEquipSlot.Equals(oldSlot, lastSlot)) {
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Returns -1 when the level equals the number of XP requirement entries or the tower level
	/// cap. Otherwise it returns the next level's cost, looked up by a string key, so level 4 reads
	/// entry "5".
	/// </summary>
	int GetUpgradeCost() {
		UserProfile profile = Singleton<UserProfileManager>.instance.userProfile;
		int myLevel = profile.towers[profile.currentSide].level;

		if (myLevel == ClientDataModel.current.towersXPRequirementsDM.Count) {
			return -1;
		}

		int levelMaxEntitiesControl = ClientDataModel.current.entitiesControlVarsDM.towerLevelCap;
		if (myLevel == levelMaxEntitiesControl) {
			return -1;
		}

		return ClientDataModel.current.towersXPRequirementsDM[(myLevel + 1).ToString()].hardCurrencyCost;
	}

	/// <summary>
	/// opposite returns the paired faction's text, the same pairing OnChangeFactionButton swaps to.
	/// Any other faction gets an empty string.
	/// </summary>
	public static string LocalizeFactionLabel(Faction f, bool opposite = false) {
		switch (f) {
			case Faction.REBELS:
				return Singleton<AppLocalization>.instance.Get(opposite ? "TowerUpgrade_Republic" : "TowerUpgrade_Rebels");
			case Faction.EMPIRE:
				return Singleton<AppLocalization>.instance.Get(opposite ? "TowerUpgrade_Separatists" : "TowerUpgrade_Empire");
			case Faction.REPUBLIC:
				return Singleton<AppLocalization>.instance.Get(opposite ? "TowerUpgrade_Rebels" : "TowerUpgrade_Republic");
			case Faction.SEPARATISTS:
				return Singleton<AppLocalization>.instance.Get(opposite ? "TowerUpgrade_Empire" : "TowerUpgrade_Separatists");
		}

		return string.Empty;
	}

	/// <summary>
	/// Scene data shared with the tower detail scene. originalRelics and currentRelics need an
	/// entry for every TowerClass value, because HaveRelicsChanged indexes them for each one.
	/// </summary>
	public class Model : SceneModel{
		public Dictionary<TowerClass, List<RelicEquipSlot>> originalRelics;
		public Dictionary<TowerClass, List<RelicEquipSlot>> currentRelics;
		public TowerClass currentTower;
		public Faction persistedFaction;
	}
}
