/*
 * Spawns randomly chosen prefabs at evenly spaced points along every spline under the PathList
 * object. One coroutine runs per path, placing that path's points one after another with a delay
 * between them. Awake collects the splines and the optional hit component. When autoStart and
 * useMapPath are set, OnEnable builds the point lists, sets AnimDurationGetter's total duration
 * from the damage timing, and starts the coroutines. If an EnemyHitComponent is present, each
 * point also checks for enemies around it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using PigeonCoopToolkit.Utillities;
using UnityEngine;

[RequireComponent(typeof(AnimDurationGetter))]
public class SpawnParticleOverMap : MonoBehaviour
{
	public enum RunType {
		FromStartToLast,
		FromLastToStart
	}

	public enum DamageType {
		OnStart,
		OnHit,
		OnEnd
	}

	[Tooltip("Delay in seconds between each spawn placement. If \"Use Map Path\" is set to true, delay is applied per each map path")]
	public float delaySeconsBetweenEachSpawnPoint = 0.1f;
	[Tooltip("Use Map routes as path for spawn points?")]
	public bool useMapPath = true;
	[Tooltip("Use projected z depth (GetPosition3D using x and y axis) or prefab default z depth?")]
	public bool useAutoDepth = true;
	[Tooltip("Starts inmediately when this script is initialized?")]
	public bool autoStart = true;
	[Tooltip("Distance between each spawn point")]
	public float distanceBetweenSpawnPoints = 100f;
	[Tooltip("Objects to spawn over map")]
	public List<GameObject> gameObjectsToSpawn;
	[Tooltip("Default direction for spawn points")]
	public RunType runType;
	[Tooltip("If it has an enemy hit component, damage is dealt when gameobject spawns or when it hits the ground?")]
	public DamageType damageType = DamageType.OnEnd;

	private AnimDurationGetter animDurationGetter;

	private EnemyHitComponent enemyHitComponent;

	private List<UniSplineComponent> mapSplines;

	/// <summary>
	/// Holds the longest point count across all paths, raised while the point lists are built; it
	/// stays -1 until then.
	/// </summary>
	private float maxPositionList = -1f;

	private GameObject gameObjectToSpawn {
		get {
			int num = ((gameObjectsToSpawn != null) ? gameObjectsToSpawn.Count : 0);
			if (num == 0) {
				return null;
			}
			// Each read picks a new random entry, so successive spawns may use different prefabs.
			int index = UnityEngine.Random.Range(0, num);
			return gameObjectsToSpawn[index];
		}
	}

	// Use this for initialization
	private void Awake() {
		animDurationGetter = gameObject.GetComponent<AnimDurationGetter>();
		if (animDurationGetter == null) {
			animDurationGetter = gameObject.AddComponent<AnimDurationGetter>();
		}
		enemyHitComponent = gameObject.GetComponent<EnemyHitComponent>();
		// The scene must contain an object named PathList, since splines are gathered from all of
		// its children.
		GameObject pathList = GameObject.Find("PathList");
		mapSplines = new List<UniSplineComponent>(pathList.GetComponentsInChildren<UniSplineComponent>());
		if (mapSplines.Count == 0) {
			Log.Warning("Spline not found");
		}
	}

	private void OnEnable() {
		if (!autoStart) {
			return;
		}
		if (useMapPath) {
			List<List<Vector3>> positionsToSpawnParticles = GetPositionsToSpawnParticles(mapSplines);
			// With no points, the longest list counts as zero, so the OnEnd duration below becomes
			// zero.
			if (positionsToSpawnParticles == null || positionsToSpawnParticles.Count == 0) {
				maxPositionList = 0f;
			}
			if (animDurationGetter != null) {
				// OnStart sets no wait. OnEnd covers the longest path: 12 points with a 0.5-second
				// spawn animation gives 6 seconds. OnHit leaves the duration unchanged.
				switch (damageType) {
				case DamageType.OnStart:
					animDurationGetter.TotalAnimDuration = 0f;
					break;
				case DamageType.OnEnd:
					animDurationGetter.TotalAnimDuration = maxPositionList * animDurationGetter.spawnAnimDuration;
					break;
				}
			}
			foreach (List<Vector3> item in positionsToSpawnParticles) {
				StartCoroutine(SpawnGameObjectsOverPath(item));
			}
		}
	}

	protected virtual List<List<Vector3>> GetPositionsToSpawnParticles(List<UniSplineComponent> mapSplines) {
		List<List<Vector3>> list = new List<List<Vector3>>();
		if (mapSplines == null || mapSplines.Count == 0) {
			return list;
		}
		foreach (UniSplineComponent mapSpline in mapSplines) {
			if (mapSpline == null) {
				Log.Warning("there is no map splines to spawn gameobjects ...");
				continue;
			}
			BaseSpline.SplineIterator iterator = mapSpline.Spline.GetIterator();
			float num = 0f;
			List<Vector3> list2 = new List<Vector3>();
			// Samples at offsets 0, spacing, twice the spacing and so on, until the iterator
			// reports that it has reached the end of the spline.
			while (iterator.GetOffsetPercent() < 1f) {
				iterator.SetOffset(num);
				num += distanceBetweenSpawnPoints;
				Vector3 position = iterator.GetPosition();
				if (useAutoDepth) {
					position = VectorUtils.GetEntityPosition3D(position);
				}
				list2.Add(position);
			}
			maxPositionList = Mathf.Max(maxPositionList, list2.Count);
			// FromLastToStart only reverses the order of this path's points; the count recorded
			// above is unaffected.
			if (runType == RunType.FromLastToStart) {
				list2.Reverse();
			}
			list.Add(list2);
		}
		return list;
	}

	protected virtual IEnumerator SpawnGameObjectsOverPath(List<Vector3> positionsList) {
		if (gameObjectsToSpawn == null || gameObjectsToSpawn.Count == 0) {
            Log.Error(gameObject, "Unable to spawn particles. Particles list is empty. GameObject: {0}", gameObject.PathName());
			yield break;
		}
		int count = 0;
		int max = positionsList.Count;
		while (count < max) {
			GameObject tmpGameObject = gameObjectToSpawn;
			// A null entry in gameObjectsToSpawn skips this point with no delay.
			if (!(tmpGameObject == null)) {
				AsyncResult<PrefabProxy> result = AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams {
					prefabGameObject = tmpGameObject,
					timeForSelfDestruct = 5f,
					usePrefabTransform = true
				});
				// The coroutine waits for the load to finish, so each path places its points
				// strictly one at a time.
				yield return StartCoroutine(result.WaitForCompletition());
				if (!result.error && result.value != null && result.value.Prefab != null) {
					result.value.transform.parent =base.gameObject.transform;
					// The path point is added to the loaded object's existing position rather than
					// replacing it, so any position the prefab starts with acts as an offset.
					result.value.transform.position = result.value.transform.position + positionsList[count];
				}
				if (enemyHitComponent !=null) {
					// This runs for each point even when its prefab failed to load, using the
					// spawn spacing as the distance and the spawn animation duration as the
					// timing.
					enemyHitComponent.CheckHitEnemies(positionsList[count], distanceBetweenSpawnPoints, animDurationGetter.spawnAnimDuration, false);
				}
				yield return StartCoroutine(MiniGameRealTime.instance.Wait(delaySeconsBetweenEachSpawnPoint));
			}
			count++;
		}
	}
}
