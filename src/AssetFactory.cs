using System;
using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// Puts art on the map at run time (particles, projectiles, effects, pieces of UI): each load makes a
/// holder with a PrefabProxy under the given parent, fills it from a prefab already at hand or from
/// an asset name and bundle, and can destroy it again after a while. An asset that can't be found
/// is replaced by a blank placeholder, so callers always get something to place.
/// </summary>
public class AssetFactory : Singleton<AssetFactory>
{
	public class AssetFactoryParams
	{
		public enum ActiveState
		{
			Active,
			Innactive
		}

		public string assetName;
		public int bundleId = -1;

		/// <summary>
		/// A prefab already loaded; when set, assetName and bundleId are not used.
		/// </summary>
		public GameObject prefabGameObject;

		public Transform parent;
		public ActiveState activeState = ActiveState.Active;

		/// <summary>
		/// Mission seconds after which the asset is destroyed; -1 keeps it until its owner removes
		/// it.
		/// </summary>
		public float timeForSelfDestruct = DEFAULT_TIME_FOR_SELF_DESTRUCT;

		/// <summary>
		/// Keeps the prefab's own local position, rotation and scale instead of placing it at the
		/// holder's origin.
		/// </summary>
		public bool usePrefabTransform;
	}

	public const float DEFAULT_TIME_FOR_SELF_DESTRUCT = 2f;

	/// <summary>
	/// The result is done once the asset is in place; cb, when given, is called with the proxy at
	/// that moment.
	/// </summary>
	public AsyncResult<PrefabProxy> LoadAsset(AssetFactoryParams assetParams, Action<PrefabProxy> cb = null)
	{
		AsyncResult<PrefabProxy> result = new AsyncResult<PrefabProxy>();

		string holderName = assetParams.prefabGameObject != null ? assetParams.prefabGameObject.name : assetParams.assetName;
		GameObject holder = new GameObject(string.Format("AssetFactory [{0}]", holderName));
		if (assetParams.parent != null)
		{
			holder.transform.parent = assetParams.parent;
			holder.layer = assetParams.parent.gameObject.layer;
		}
		holder.transform.localPosition = Vector3.zero;
		holder.transform.localRotation = Quaternion.identity;
		holder.transform.localScale = Vector3.one;

		holder.AddComponent<PrefabInflator>();
		PrefabProxy proxy = holder.AddComponent<PrefabProxy>();

		StartCoroutine(LoadAssetCoroutine(assetParams, proxy, result, cb));
		return result;
	}

	private IEnumerator LoadAssetCoroutine(AssetFactoryParams assetParams, PrefabProxy proxy, AsyncResult<PrefabProxy> result, Action<PrefabProxy> cb)
	{
		bool active = assetParams.activeState == AssetFactoryParams.ActiveState.Active;

		if (assetParams.prefabGameObject != null)
		{
			yield return StartCoroutine(proxy.ChangeAssetCoroutine(assetParams.prefabGameObject, -1, active));
		}
		else
		{
			yield return StartCoroutine(proxy.ChangeAssetCoroutine(assetParams.assetName, assetParams.bundleId, -1, active));
		}

		// The holder's parent may have gone while the asset loaded.
		if (proxy == null)
		{
			result.error = true;
			result.isDone = true;
			yield break;
		}

		if (proxy.Prefab == null)
		{
			Log.Warning("AssetFactory: asset {0} (bundle {1}) not found, using a placeholder", assetParams.assetName, assetParams.bundleId);
			yield return StartCoroutine(proxy.ChangeAssetCoroutine(Resources.Load<GameObject>(assetParams.assetName ?? "Placeholder"), -1, active));
		}

		GameObject source = assetParams.prefabGameObject;
		if (assetParams.usePrefabTransform && source != null && proxy.Prefab != null)
		{
			proxy.Prefab.transform.localPosition = source.transform.localPosition;
			proxy.Prefab.transform.localRotation = source.transform.localRotation;
			proxy.Prefab.transform.localScale = source.transform.localScale;
		}

		if (assetParams.timeForSelfDestruct > 0)
		{
			AutoDestroy autoDestroy = proxy.gameObject.AddComponent<AutoDestroy>();
			autoDestroy.timeForSelfDestructSeconds = assetParams.timeForSelfDestruct;
		}

		result.value = proxy;
		result.isDone = true;

		if (cb != null)
		{
			cb(proxy);
		}
	}

	/// <summary>
	/// Makes every Animator and particle system on the map follow the mini-game clock.
	/// </summary>
	public void AddMiniGameRealTimeHandlers(GameObject missionObject)
	{
		if (missionObject == null)
		{
			return;
		}

		foreach (Animator animator in missionObject.GetComponentsInChildren<Animator>(true))
		{
			if (animator.GetComponent<MiniGameAnimatorTimeUpdater>() == null)
			{
				animator.gameObject.AddComponent<MiniGameAnimatorTimeUpdater>();
			}
		}

		foreach (ParticleSystem particles in missionObject.GetComponentsInChildren<ParticleSystem>(true))
		{
			if (particles.GetComponent<MiniGameShurikenParticlesTimeUpdater>() == null)
			{
				particles.gameObject.AddComponent<MiniGameShurikenParticlesTimeUpdater>();
			}
		}
	}
}
