using System.Collections;
using UnityEngine;

namespace BridaFen.ABM
{
	/// <summary>
	/// A component that shows an asset named by bundle id and asset name. Subclasses look in
	/// Resources first and call UpdateAsset when the asset has to come from its bundle;
	/// ProcessAsset receives the loaded asset.
	/// </summary>
	public abstract class BaseProxy<T> : MonoBehaviour where T : Object
	{
		/// <summary>
		/// Seconds between two tries when a load fails and the caller asked to retry.
		/// </summary>
		private const float RETRY_DELAY = 2f;

		public string assetName;
		/// <summary>
		/// -1 means no bundle: the asset can only come from Resources.
		/// </summary>
		public int bundleId = -1;

		/// <summary>
		/// The object this proxy sits on, which also holds what the proxy shows.
		/// </summary>
		public GameObject gameObjectReference
		{
			get { return gameObject; }
		}

		protected abstract IEnumerator ProcessAsset(T asset, bool activeState);

		/// <summary>
		/// Loads the current assetName from bundle bundleId and hands it to ProcessAsset, active.
		/// Without autodownload only a bundle that is already downloaded is used. With retryOnFail
		/// a failed load is tried again, as many times as the manager's network retries allow. A
		/// request replaced meanwhile (another assetName or bundleId) drops its result.
		/// </summary>
		protected IEnumerator UpdateAsset(bool autodownload, bool retryOnFail)
		{
			string requestedName = assetName;
			int requestedBundle = bundleId;
			int retriesLeft = retryOnFail ? AssetBundleManager.instance.NetworkRetries : 0;

			while (true)
			{
				T asset = null;
				yield return StartCoroutine(AssetBundleManager.instance.LoadAsset<T>(requestedName, requestedBundle, autodownload, loaded => asset = loaded));

				if (requestedName != assetName || requestedBundle != bundleId)
				{
					yield break;
				}

				if (asset != null)
				{
					yield return StartCoroutine(ProcessAsset(asset, true));
					yield break;
				}

				if (retriesLeft <= 0)
				{
					Log.Warning("Unable to load asset {0} from bundle {1}", requestedName, requestedBundle);
					yield break;
				}
				retriesLeft--;
				yield return new WaitForSeconds(RETRY_DELAY);
			}
		}
	}
}
