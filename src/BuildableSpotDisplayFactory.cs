/*
 * Keeps the single build-spot menu that is open at a time and the tower relic stats that the build
 * buttons read. Start runs as a coroutine: it waits for online initialization and for the
 * mini-game to be configured, then builds one RelicStatsManager per TowerClass for the mission's
 * force side. CreateBuildableSpotDisplay opens a menu for a spot and records that spot as the
 * current one. RemoveActualBuildableSpotDisplay destroys that menu and hides the build preview.
 * Buttons such as BuildableSpotUnitPlacement reach the open spot through actualSpot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

public class BuildableSpotDisplayFactory : DisposableSingleton<BuildableSpotDisplayFactory>
{
	public GameObject rangeIndicatorPrefab;

	public BuildableSpotDisplay buildableSpotDisplayPrefab;

	public BuildableSpotButtonTowerBuild buttonTowerBuildPrefab;

	public BuildableSpotButtonUpgrade buttonTowerUpgradePrefab;

	public BuildableSpotButtonConfirm buttonConfirmPrefab;

	public BuildableSpotButtonSell buildableSpotButtonSellPrefab;

	public BuildableSpotUnitPlacement buttonUnitPlacementPrefab;

	public BuildableSpotDescription descriptionPrefab;

	public BuildableSpotButtonBomb buttonDebrisBombPrefab;

	public BuildableSpotButtonTowerActivation buttonTowerActivationPrefab;

	public GameObject BuildableMark;

	private BuildableSpot _actualSpot;

	/// <summary>
	/// Stays null until Start has passed both waits, so callers that run earlier see no relic data.
	/// </summary>
	private Dictionary<TowerClass, RelicStatsManager> _relicsByClass;

	public BuildableSpot actualSpot
	{
		get
		{
			return _actualSpot;
		}
	}

	public Dictionary<TowerClass, RelicStatsManager> relicsByClass
	{
		get
		{
			return _relicsByClass;
		}
	}

	private IEnumerator Start()
	{
		yield return base.StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());
		yield return base.StartCoroutine(DisposableSingleton<MiniGameManager>.instance.WaitForConfigure());
		// Relics are looked up for the side the current mission is played on.
		ForceSide side = DisposableSingleton<MiniGameManager>.instance.model.missionDefinition.missionDm.forceSide;
		_relicsByClass = new Dictionary<TowerClass, RelicStatsManager>();
		// Every TowerClass value gets an entry, including classes for which the profile returns no
		// relics.
		TowerClass[] enumValues = (TowerClass[])Enum.GetValues(typeof(TowerClass));
		foreach (TowerClass towerEnum in enumValues)
		{
			List<RelicEquipSlot> relics = Singleton<UserProfileManager>.instance.userProfile.GetTowerRelicByClass(towerEnum, side);
			relicsByClass.Add(towerEnum, new RelicStatsManager(relics, RelicType.TOWER));
		}
	}

	public BuildableSpotDisplay CreateBuildableSpotDisplay(BuildableSpot spot)
	{
		BuildableSpotDisplay buildableSpotDisplay = UnityEngine.Object.Instantiate(buildableSpotDisplayPrefab) as BuildableSpotDisplay;
		// The menu is parented under this factory, with its scale and position reset to sit at the
		// factory's origin.
		buildableSpotDisplay.transform.parent = base.transform;
		buildableSpotDisplay.transform.localScale = Vector3.one;
		buildableSpotDisplay.transform.localPosition = Vector3.zero;
		// The spot and its display are linked both ways, so a button can reach the display through
		// actualSpot.display.
		buildableSpotDisplay.buidableSpot = spot;
		spot.display = buildableSpotDisplay;
		// The previous current spot is replaced here without its display being destroyed.
		_actualSpot = spot;
		return buildableSpotDisplay;
	}

	public void RemoveActualBuildableSpotDisplay()
	{
		Log.Debug("RemoveBuildableSpotDisplay");
		if (actualSpot != null)
		{
			UnityEngine.Object.Destroy(actualSpot.display.gameObject);
			_actualSpot = null;
		}
		// The build preview is hidden even when no spot was open.
		DisposableSingleton<UIManager>.instance.buildPreviewProxy.gameObject.SetActive(false);
	}
}
