using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using BridaFen.Common.Singleton;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BridaFen.ABM
{
	/// <summary>
	/// Hands out the game's assets by bundle id and asset name. Assets packed with the game are
	/// read from Resources; the others come from their bundle, which has to be downloaded first.
	/// The bundles the game knows are the configurer's bundle table; a bundle is downloaded once
	/// the game is connected, and stays downloaded for the session.
	/// </summary>
	public class AssetBundleManager : Singleton<AssetBundleManager>
	{
		/// <summary>
		/// The bar the initial preload fills, one step a bundle; none if null.
		/// </summary>
		public LoadingBarController loadingBar;

		private ABMConfigurer configurer;
		private readonly HashSet<int> downloadedBundles = new HashSet<int>();
		private bool downloadsStarted;
		private bool downloadingAll;

		/// <summary>
		/// How many times a failed download is tried again; none before Init.
		/// </summary>
		public int NetworkRetries
		{
			get { return configurer != null ? configurer.GetNetworkRetries() : 0; }
		}

		public void Init(ABMConfigurer configurer)
		{
			if (this.configurer != null)
			{
				this.configurer.OnDataModelUpdated -= OnDataModelUpdated;
			}
			this.configurer = configurer;
			configurer.OnDataModelUpdated += OnDataModelUpdated;
		}

		/// <summary>
		/// Starts downloading every bundle of the table in the background; a data model update
		/// downloads the bundles it adds.
		/// </summary>
		public void StartDownloads()
		{
			downloadsStarted = true;
			if (!downloadingAll)
			{
				StartCoroutine(DownloadAll(false));
			}
		}

		/// <summary>
		/// Downloads every bundle of the table before the game starts, filling the loading bar.
		/// </summary>
		public IEnumerator InitialPreload()
		{
			while (downloadingAll)
			{
				yield return null;
			}
			yield return StartCoroutine(DownloadAll(true));
		}

		/// <summary>
		/// Makes sure the bundles of the listed assets are downloaded. Entries without a bundle
		/// (-1) or without a name are skipped. Each bundle is tried once, or also retried as many
		/// times as the network retries allow when retryOnFail; a bundle that still fails is
		/// logged and left out.
		/// </summary>
		public IEnumerator PreloadAssetBundles(List<AssetBundleInfo> assets, bool retryOnFail = true)
		{
			HashSet<int> bundles = new HashSet<int>();
			foreach (AssetBundleInfo info in assets)
			{
				if (info.bundleId != -1 && !string.IsNullOrEmpty(info.assetName))
				{
					bundles.Add(info.bundleId);
				}
			}

			foreach (int bundle in bundles)
			{
				yield return StartCoroutine(DownloadBundle(bundle, retryOnFail ? NetworkRetries : 0));
				if (!downloadedBundles.Contains(bundle))
				{
					Log.Warning("AssetBundleManager: bundle {0} could not be preloaded", bundle);
				}
			}
		}

		/// <summary>
		/// A new instance of the asset's prefab, returned as its T component: from Resources, or
		/// from its bundle when that is downloaded. Null if the asset is found in neither.
		/// </summary>
		public static T Instantiate<T>(int bundleId, string assetName) where T : Component
		{
			T prefab = instance.GetAssetInResources<T>(assetName, bundleId);
			if (prefab == null)
			{
				prefab = instance.LoadFromBundle<T>(assetName, bundleId);
			}
			if (prefab == null)
			{
				Log.Error("AssetBundleManager: unable to instantiate {0} from bundle {1}", assetName, bundleId);
				return null;
			}
			return Object.Instantiate(prefab);
		}

		/// <summary>
		/// The asset if it is packed with the game, found by its name without the extension;
		/// null for an empty name or an asset that is not there.
		/// </summary>
		public T GetAssetInResources<T>(string assetName, int bundleId) where T : Object
		{
			if (string.IsNullOrEmpty(assetName))
			{
				return null;
			}
			return Resources.Load<T>(ResourcePath(assetName));
		}

		/// <summary>
		/// Loads the asset from its bundle, downloading the bundle first when autodownload allows
		/// it (with the network retries), and hands the asset, or null, to done.
		/// </summary>
		public IEnumerator LoadAsset<T>(string assetName, int bundleId, bool autodownload, Action<T> done) where T : Object
		{
			if (!downloadedBundles.Contains(bundleId) && autodownload)
			{
				yield return StartCoroutine(DownloadBundle(bundleId, NetworkRetries));
			}
			done(LoadFromBundle<T>(assetName, bundleId));
		}

		private T LoadFromBundle<T>(string assetName, int bundleId) where T : Object
		{
			if (string.IsNullOrEmpty(assetName) || !downloadedBundles.Contains(bundleId))
			{
				return null;
			}
			return Resources.Load<T>(ResourcePath(assetName));
		}

		private static string ResourcePath(string assetName)
		{
			string extension = Path.GetExtension(assetName);
			return string.IsNullOrEmpty(extension) ? assetName : assetName.Substring(0, assetName.Length - extension.Length);
		}

		private void OnDataModelUpdated()
		{
			if (downloadsStarted && !downloadingAll)
			{
				StartCoroutine(DownloadAll(false));
			}
		}

		private IEnumerator DownloadAll(bool showProgress)
		{
			downloadingAll = true;
			List<int> bundles = new List<int>();
			Dictionary<int, AssetBundleDM> table = configurer != null ? configurer.GetAssetBundleDictionary() : null;
			if (table != null)
			{
				bundles.AddRange(table.Keys);
			}

			if (showProgress && loadingBar != null)
			{
				loadingBar.InitializeCounter();
				loadingBar.title = "Downloading assets";
				loadingBar.fullCount = bundles.Count;
			}

			foreach (int bundle in bundles)
			{
				yield return StartCoroutine(DownloadBundle(bundle, NetworkRetries));
				if (showProgress && loadingBar != null)
				{
					loadingBar.AddToCount();
				}
			}
			downloadingAll = false;
		}

		/// <summary>
		/// A bundle counts as downloaded when it is in the configurer's table and the game is
		/// connected: no bundle server answers, so nothing is fetched and its assets are the blank
		/// placeholders Resources hands. Each failed try waits a frame before the next, up to
		/// retries more tries.
		/// </summary>
		private IEnumerator DownloadBundle(int bundleId, int retries)
		{
			for (int attempt = 0; attempt <= retries; attempt++)
			{
				if (downloadedBundles.Contains(bundleId))
				{
					yield break;
				}
				if (configurer == null)
				{
					Log.Error("AssetBundleManager: bundle {0} requested before Init", bundleId);
					yield break;
				}

				Dictionary<int, AssetBundleDM> table = configurer.GetAssetBundleDictionary();
				if (table == null || !table.ContainsKey(bundleId))
				{
					Log.Warning("AssetBundleManager: bundle {0} is not in the data model", bundleId);
					yield break;
				}

				if (configurer.IsGameConnected())
				{
					downloadedBundles.Add(bundleId);
					if (configurer.LogAssetBundles())
					{
						Log.Info("AssetBundleManager: bundle {0} not fetched (no bundle server answers at {1}); its assets are blank placeholders", bundleId, configurer.GetDataModelAssetUrl());
					}
					yield break;
				}
				yield return null;
			}
		}
	}
}
