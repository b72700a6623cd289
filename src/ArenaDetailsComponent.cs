/*
 * Builds spawn point hierarchies under the arena object. Each Add call first settles on a
 * container: it reuses the parent of the first matching component found among the children, or
 * creates a new container under this object when there is none. It then appends a newly named
 * child that carries the component and the given gizmo texture. Enemy and booster points follow
 * the same steps, each with its own container field.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;


public class ArenaDetailsComponent: MonoBehaviour 
{
	public GameObject enemySpawnPointsContainer;
	public GameObject boosterSpawnPointsContainer;

	public SpawnEnemyObject AddNewEnemySpawnPoint( Texture gizmoTexture )
	{
		var spawnPointsComponents = transform.GetComponentsInChildren< SpawnEnemyObject >();
		// With no existing point of this type, a fresh container is made; otherwise the first
		// found point's parent becomes the container.
		if( spawnPointsComponents.Length == 0 )
		{
			enemySpawnPointsContainer = new GameObject("EnemySpawnPointsContainer");
			enemySpawnPointsContainer.transform.parent = gameObject.transform;
		}
		else
		{
			enemySpawnPointsContainer = spawnPointsComponents[0].transform.parent.gameObject;
		}
		
		// The suffix is the container's child count before adding, so a container holding three
		// children yields enemySpawnPoint3.
		string spawnName = string.Format("enemySpawnPoint{0}", enemySpawnPointsContainer.transform.childCount ); 
		var spawnGameObject = new GameObject( spawnName );
		spawnGameObject.transform.parent = enemySpawnPointsContainer.transform;
		var spawnPoint = spawnGameObject.AddComponent< SpawnEnemyObject >();
		spawnPoint.GizmoTexture = gizmoTexture;
		return spawnPoint;
	}

	public BoosterSpawnPoint AddNewBoosterSpawnPoint( Texture gizmoTexture )
	{
		var spawnPointsComponents = transform.GetComponentsInChildren< BoosterSpawnPoint >();
		if( spawnPointsComponents.Length == 0 )
		{
			boosterSpawnPointsContainer = new GameObject("BoostersSpawnPointContainer");
			boosterSpawnPointsContainer.transform.parent = gameObject.transform;
		}
		else
		{
			boosterSpawnPointsContainer = spawnPointsComponents[0].transform.parent.gameObject;
		}
		
		// Same count-based naming as for enemies, e.g. an empty new container gives
		// boosterSpawnPoint0.
		string spawnName = string.Format("boosterSpawnPoint{0}", boosterSpawnPointsContainer.transform.childCount ); 
		var spawnGameObject = new GameObject( spawnName );
		spawnGameObject.transform.parent = boosterSpawnPointsContainer.transform;
		var spawnPoint = spawnGameObject.AddComponent< BoosterSpawnPoint >();
		spawnPoint.GizmoTexture = gizmoTexture;
		return spawnPoint;
	}
}
