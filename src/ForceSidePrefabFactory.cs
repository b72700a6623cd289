/*
 * Instantiates the light or dark side prefab under this transform through the asset factory,
 * keeping the prefab's own transform. With autoStart it does so once the game is online; otherwise
 * a caller must invoke CreateInstance.
 */
using UnityEngine;
using System.Collections;

using BridaFen.Common;
using BridaFen.Common.Singleton;

public class ForceSidePrefabFactory : MonoBehaviour 
{
	public GameObject lightSidePrefab;
	public GameObject darkSidePrefab;
	public ForceSide side;

	public bool autoStart = false;

	IEnumerator Start()
	{
		if (!autoStart)
			yield break;
		yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());	
		CreateInstance();
	}

	public void CreateInstance()
	{
		Singleton<AssetFactory>.instance.LoadAsset (new AssetFactory.AssetFactoryParams
		{ 
			prefabGameObject = GetPrefab(), parent = transform, usePrefabTransform = true 
		});
	}

	GameObject GetPrefab()
	{
		// Any side other than LIGHT_SIDE, including none, selects the dark prefab.
		return side == ForceSide.LIGHT_SIDE ? lightSidePrefab: darkSidePrefab;
	}
}
