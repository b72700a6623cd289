// The host's battle: the mini-game scene's parts beyond its managers, the results popup's parts, and the placeholders a
// mission loads (its map, made from its data, and the models of its enemies, towers, champions and map elements).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class GameHost
{
	/// <summary>
	/// The placeholder map's plain size, in the map's units.
	/// </summary>
	const float MapWidth = 1024f;
	const float MapHeight = 768f;

	/// <summary>
	/// The tower spots and the champions' starting spots each map holds.
	/// </summary>
	const int TowerSpots = 4;
	const int HeroSpots = 3;

	/// <summary>
	/// The power-ups' spots an arena's map holds, as many as may be up at once.
	/// </summary>
	const int BoosterSpots = 3;

	/// <summary>
	/// Builds what the battle's scene and its results popup hold beyond blank references.
	/// </summary>
	static void BuildBattle(GameObject root, GameObject controller)
	{
		UIManager ui = root.GetComponentInChildren<UIManager>(true);
		if (ui != null)
		{
			BuildMiniGame(root, ui);
		}
		MiniGameEndingPopUpController ending = controller.GetComponent<MiniGameEndingPopUpController>();
		if (ending != null)
		{
			BuildEnding(root, ending);
		}
	}

	/// <summary>
	/// The battle's HUD and the prefabs it makes its markers, bars, icons and build menus of.
	/// </summary>
	static void BuildMiniGame(GameObject root, UIManager ui)
	{
		Transform prefabs = Asleep(root);
		// The champions' buttons: select them all, and an icon for each with its skill's bar.
		ui.normalUISpecificStuff.selectAllHeroesButton = Button<SelectAllHeroesButtonBehaviour>(ui.transform);
		ui.normalUISpecificStuff.heroIconSelectorUIManager = Part<HeroIconSelectorUIManager>(ui.transform);
		ui.normalUISpecificStuff.heroIconSelectorUIManager.heroIconSelectorPrefab = Button<HeroIconSelector>(prefabs).gameObject;
		// The arena's HUD: its select-all button and its champions' icons, as the normal HUD's.
		ui.arenaEventStuff.selectAllHeroesButton = Button<SelectAllHeroesButtonBehaviour>(ui.transform);
		ui.arenaEventStuff.heroIconSelectorUIManager = ui.normalUISpecificStuff.heroIconSelectorUIManager;
		// A button for each enemy met for the first time.
		ui.newEnemyUIManager = Part<NewEnemyUIManager>(ui.transform);
		NewEnemyUIItem newEnemy = Button<NewEnemyUIItem>(prefabs);
		newEnemy.gameObject.AddComponent<UIPanel>();
		newEnemy.button = newEnemy.GetComponent<UIButton>();
		ui.newEnemyUIManager.newEnemyUIItemPrefab = newEnemy.gameObject;
		// A wave's marker, a button on its touch area, whose size its preview is placed by; a character's hp bar
		// and its retreat timer.
		WaveMarkerDisplay marker = Button<WaveMarkerDisplay>(prefabs);
		marker.myCollider = marker.gameObject.AddComponent<BoxCollider>();
		root.GetComponentInChildren<WaveMarkerUI>(true).waveMarkerDisplayPrefab = marker.transform;
		// The cross shown on the ground where a champion can't be sent, its mesh fading out.
		ui.groundCrossPrefab = Part<MeshRenderer>(prefabs).gameObject;
		CharacterDisplayFactory displays = root.GetComponentInChildren<CharacterDisplayFactory>(true);
		HpCharacterDisplayItem hpBar = Part<HpCharacterDisplayItem>(prefabs);
		hpBar.foreground = Part<MeshRenderer>(hpBar.transform).transform;
		displays.HpCharacterDisplayPrefab = hpBar.gameObject;
		displays.TimerDisplayItemPrefab = Part<RetreatTimerController>(prefabs).gameObject;
		// A build spot's menu: each of its prefabs a button with its script, the range indicator and the build mark.
		BuildableSpotDisplayFactory factory = root.GetComponentInChildren<BuildableSpotDisplayFactory>(true);
		foreach (FieldInfo field in typeof(BuildableSpotDisplayFactory).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			GameObject prefab = Part<UIButton>(prefabs).gameObject;
			field.SetValue(factory, field.FieldType == typeof(GameObject) ? (object)prefab : prefab.AddComponent(field.FieldType));
		}
		factory.rangeIndicatorPrefab.AddComponent<RangeDetectorPrefabComponent>();
		factory.BuildableMark.AddComponent<PrefabProxy>();
		// The mission's status, shown once the mission starts (UIManager hides it until then), holds the
		// tutorial missions' scripts and their steps' controllers.
		ui.missionStatusContainer = new GameObject("MissionStatus");
		ui.missionStatusContainer.SetActive(false);
		ui.missionStatusContainer.transform.SetParent(ui.transform);
		GameObject tutorial = new GameObject("Tutorial", typeof(TutorialMissionAController), typeof(TutorialMissionBController));
		tutorial.transform.SetParent(ui.missionStatusContainer.transform);
		BuildTutorial(SceneRegistry.MiniGameScene, tutorial.transform, step => step.ToString().StartsWith("MissionB_")
			? tutorial.GetComponent<TutorialMissionBController>() : (MonoBehaviour)tutorial.GetComponent<TutorialMissionAController>());
	}

	/// <summary>
	/// The results popup's animations, one after the other: the stars (a trigger for each count of
	/// stars, none to three), the points (a hero's and a tower's), the trophies, the experience and the
	/// rewards (a row of them).
	/// </summary>
	static void BuildEnding(GameObject root, MiniGameEndingPopUpController ending)
	{
		MiniGameEndingStarsController stars = Part<MiniGameEndingStarsController>(ending.transform);
		stars.animatorTriggers = new[] { "Stars0", "Stars1", "Stars2", "Stars3" };
		ending.stars = stars;
		MiniGameEndingPointsController points = Part<MiniGameEndingPointsController>(ending.transform);
		points.pointsLabels = new[] { Part<UILabel>(points.transform), Part<UILabel>(points.transform) };
		points.pointsMultLabels = new[] { Part<UILabel>(points.transform), Part<UILabel>(points.transform) };
		ending.points = points;
		ending.extraPopups = Part<MiniGameEndingExtraPopupsController>(ending.transform);
		ending.experience = Part<MiniGameEndingExperienceController>(ending.transform);
		MiniGameEndingRewardsController rewards = Part<MiniGameEndingRewardsController>(ending.transform);
		rewards.rewardPrefab = Part<MiniGameEndingRewardsListItemController>(Asleep(root));
		rewards.maxRowItems = 5;
		ending.rewards = rewards;
	}

	/// <summary>
	/// The placeholder of an asset a battle loads, found in the data model by its path: a mission's map,
	/// an enemy's or a champion's model, a tower's model of a faction, or a map element; null for another path.
	/// </summary>
	static UnityEngine.Object BattleAsset(string path, Type type)
	{
		ClientDataModel dm = ClientDataModel.current;
		if (dm == null)
		{
			return null;
		}
		MissionDM mission = dm.missionsDM.Values.FirstOrDefault(m => LoadPath(m.mapAssetName) == path);
		if (mission != null)
		{
			return MissionMap(mission, dm);
		}
		ArenaDM arena = dm.arenasDM.Values.FirstOrDefault(a => LoadPath(a.assetName) == path);
		if (arena != null)
		{
			return ArenaMap(arena, dm);
		}
		if (dm.enemiesDM.Values.Any(e => LoadPath(e.assetName) == path) || dm.championsDM.Values.Any(c => LoadPath(c.assetName) == path))
		{
			// A character's model: its asset controller, which plays its animator.
			GameObject character = Prefab(path);
			character.AddComponent<Character3DAssetController>();
			Part<Animator>(character.transform).runtimeAnimatorController = CharacterAnimations();
			return character;
		}
		if (dm.towersDM.Values.Any(t => new[] { t.republicAssetName, t.separatistsAssetName, t.rebelsAssetName, t.empireAssetName }.Any(a => LoadPath(a) == path)))
		{
			GameObject tower = Prefab(path);
			tower.AddComponent<Turret3DAssetController>();
			return tower;
		}
		if (dm.interactiveElementsDM.Values.Any(e => LoadPath(e.assetName) == path))
		{
			// A map element: what sets it off and its animator.
			GameObject element = Prefab(path);
			element.AddComponent<IEActivator>().animators = new[] { element.AddComponent<Animator>() };
			return element;
		}
		return null;
	}

	/// <summary>
	/// A character model's animations: each action's bool plays the action's state on the action layer, then idle.
	/// </summary>
	static RuntimeAnimatorController CharacterAnimations()
	{
		RuntimeAnimatorController animations = new RuntimeAnimatorController();
		foreach (string action in new[] { "attack", "death", "run", "idle", "skill" })
		{
			animations.boolStates[Animator.StringToHash(action + "Bool")] = Animator.StringToHash(Character3DAssetController.ACTION_LAYER_NAME + "." + action + "_state");
		}
		animations.defaultState = Animator.StringToHash(Character3DAssetController.ACTION_LAYER_NAME + ".idle_state");
		return animations;
	}

	/// <summary>
	/// An asset's name as the game loads it, without its extension.
	/// </summary>
	static string LoadPath(string assetName)
	{
		return string.IsNullOrEmpty(assetName) ? null : Path.ChangeExtension(assetName, null);
	}

	/// <summary>
	/// A mission's map: each path its waves walk straight across it, one above the other; the tower
	/// spots beside the first path, in turn below and above it; the champions' starting spots; the
	/// interactive elements of the mission (those whose id starts with the mission's); and the
	/// walkable area, all of it.
	/// </summary>
	static GameObject MissionMap(MissionDM mission, ClientDataModel dm)
	{
		GameObject map = Prefab(mission.id);
		map.AddComponent<MapObject>().SetSize(MapWidth, MapHeight);
		List<string> paths = mission.waveIds.Where(dm.wavesDM.ContainsKey).SelectMany(w => dm.wavesDM[w].subwaveIds)
			.Where(dm.subWavesDM.ContainsKey).Select(s => dm.subWavesDM[s].pathName).Distinct().ToList();
		for (int i = 0; i < paths.Count; i++)
		{
			float y = MapHeight * (i + 1) / (paths.Count + 1);
			UniSplineComponent spline = Part<UniSplineComponent>(map.transform);
			spline.name = spline.uniSplineId = paths[i];
			spline.controlPoints = new List<Vector3> { new Vector3(0, y, 0), new Vector3(MapWidth / 2, y, 0), new Vector3(MapWidth, y, 0) };
		}
		float pathY = MapHeight / (Math.Max(paths.Count, 1) + 1);
		for (int i = 0; i < TowerSpots; i++)
		{
			BuildableSpot spot = Part<BuildableSpot>(map.transform);
			spot.name = "towerPoint" + i;
			spot.transform.position = new Vector3(MapWidth * (i + 1) / (TowerSpots + 1), pathY + (i % 2 == 0 ? -80 : 80), 0);
		}
		for (int i = 0; i < HeroSpots; i++)
		{
			Part<HeroInitialSpot>(map.transform).transform.position = new Vector3(MapWidth * (i + 1) / (HeroSpots + 1), pathY + 160, 0);
		}
		foreach (InteractiveElementDM element in dm.interactiveElementsDM.Values.Where(e => e.id.StartsWith(mission.id + "_")))
		{
			InteractiveElementLoader loader = Part<InteractiveElementLoader>(map.transform);
			loader.interactiveElementId = element.id;
			loader.proxy = loader.gameObject.AddComponent<PrefabProxy>();
			loader.transform.position = new Vector3(MapWidth / 2, pathY + 240, 0);
		}
		PigeonCoopToolkit.Navmesh2D.NavMesh2DBehaviour navMesh = Part<PigeonCoopToolkit.Navmesh2D.NavMesh2DBehaviour>(map.transform);
		navMesh.GenerationInformation.CalculationGridSize = 50;
		PolygonCollider2D walkable = Part<PolygonCollider2D>(navMesh.transform);
		walkable.points = new[] { new Vector2(0, 0), new Vector2(MapWidth, 0), new Vector2(MapWidth, MapHeight), new Vector2(0, MapHeight) };
		// The area a champion can be sent to.
		map.GetComponent<MapObject>().polygons2D = new List<PolygonCollider2D> { walkable };
		return map;
	}

	/// <summary>
	/// An arena's map: a mission's map with no path, as its enemies find their way to the champions;
	/// the enemies' spawn points along its left edge, inside the margin where enemies take targets; the power-ups' spots across its middle; and
	/// the arena's controller with the controllers it starts beside it: the timer, the power-ups,
	/// the mortar (its mark a prefab with its script), the death mark and the crowd's audio.
	/// </summary>
	static GameObject ArenaMap(ArenaDM arena, ClientDataModel dm)
	{
		GameObject map = MissionMap(new MissionDM { id = arena.id, waveIds = new string[0] }, dm);
		for (int i = 0; i < 2; i++)
		{
			Part<SpawnEnemyObject>(map.transform).transform.position = new Vector3(50, MapHeight * (i + 1) / 3, 0);
		}
		for (int i = 0; i < BoosterSpots; i++)
		{
			BoosterSpawnPoint booster = Part<BoosterSpawnPoint>(map.transform);
			booster.radius = 40;
			booster.transform.position = new Vector3(MapWidth * (i + 1) / (BoosterSpots + 1), MapHeight / 2, 0);
		}
		map.AddComponent<EventArenaMissionController>();
		map.AddComponent<EventArenaTimerController>();
		map.AddComponent<EventArenaPowerUpsController>();
		map.AddComponent<EventArenaMortarController>().mortarMarkPrefab = Part<EventArenaMortarMarkController>(Asleep(map)).gameObject;
		map.AddComponent<EventArenaDeathMarkController>();
		map.AddComponent<EventArenaCrowdAudioController>();
		return map;
	}
}
