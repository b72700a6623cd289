/*
 * Picks a random area centre and stores it both in pathResult and as the skill's parameters. In
 * arena events the point is a navmesh node kept away from the map edges. Elsewhere it is a point
 * along a random map path, shifted sideways off that path. Because center reads pathResult,
 * SetNewRandomPosition must run before the centre, entity list or visuals are used.
 */
using System.Collections.Generic;
using PigeonCoopToolkit.Navmesh2D;
using PigeonCoopToolkit.Utillities;
using UnityEngine;

public class RandomPositionAreaScopeSkillComponent : AreaScopeSkillComponent
{
	public class PathResult
	{
		public UniSplineComponent selectedPath { get; set; }

		public float traveledDistance { get; set; }

		public Vector2 position { get; set; }
	}

	private Dictionary<string, UniSplineComponent> _paths;

	private Dictionary<string, UniSplineComponent> paths
	{
		get
		{
			// The map's path dictionary is fetched on first access and reused afterward.
			if (_paths == null)
			{
				_paths = MissionController.instance.map.paths;
			}
			return _paths;
		}
	}

	public override Vector2 center => pathResult.position;

	public float distanceLimit => skill.datamodel.scope.distanceLimit;

	public PathResult pathResult
	{
		get;
		set;
	}

	public void SetNewRandomPosition()
	{
		if (MiniGameManager.instance.IsPlayingEventOfType(SWTDEventType.ARENA))
		{
			pathResult = new PathResult();
			pathResult.position = GetRandomPointFromArenaMap();
		}
		else
		{
			pathResult = GetRandomPointFromMap();
		}
		skill.skillParams = new SkillParams(pathResult.position);
	}

	private PathResult GetRandomPointFromMap()
	{
		PathResult pathResult = new PathResult();
		if (paths == null || paths.Count == 0)
		{
			Log.Error("Current map doesn't have paths. Unable to fetch point from map");
			return pathResult;
		}
		float num = skill.datamodel.scope.distanceLimit;
		// Here distanceLimit is a fraction of the path length. With 0.1 on a 2000-unit path, the
		// point falls between 200 and 1800 units along it.
		float t = Random.Range(num, 1f - num);
		pathResult.selectedPath = paths.GetRandomElement();
		pathResult.traveledDistance = pathResult.selectedPath.Spline.Length * t;
		BaseSpline.SplineIterator iterator = pathResult.selectedPath.Spline.GetIterator();
		iterator.SetOffset(pathResult.traveledDistance);
		Vector2 position = iterator.GetPosition();
		Vector2 tangent = iterator.GetTangent();
		// This vector is perpendicular to the path tangent; the point is pushed up to 35 units to
		// either side of the path.
		Vector2 vector = new Vector3(tangent.y, 0f - tangent.x, 0f).normalized;
		float num2 = 35f * (2f * Random.value - 1f);
		pathResult.position = VectorUtils.GetPosition2D(position + vector * num2);
		return pathResult;
	}

	private Vector2 GetRandomPointFromArenaMap()
	{
		Vector2 mapSize = MissionController.instance.map.mapSize;
		Vector2 result = Vector2.zero;
		float num = distanceLimit;
		float num2 = mapSize.x * num;
		float num3 = mapSize.y * num;
		int i;
		for (i = 0; i < 100; i++)
		{
			NavMesh2DNode randomElement = MissionController.instance.map.currentNavMeshInstance.NavMesh2DNodes.GetRandomElement();
			result = randomElement.position.GetPosition2D();
			// Only nodes inside a margin of distanceLimit times each map side are accepted. A 1000
			// by 800 map with 0.1 keeps x in [100, 900] and y in [80, 720]. After 100 rejected
			// nodes, the last one is returned.
			if (result.x >= num2 && result.x <= mapSize.x - num2 && result.y >= num3 && result.y <= mapSize.y - num3)
			{
				break;
			}
		}
		if (i >= 100)
		{
			Log.Error("Unable to find random point in map. intents: {0}. Returning last fetched", i + 1);
		}
		return result;
	}

	public override void ShowDistanceLimit()
	{
		if (distanceLimit <= 0f || skill.interacterEntity == null)
		{
			return;
		}
		base.ShowDistanceLimit();
	}

	protected override void OnDrawGizmos()
	{
	}
}
