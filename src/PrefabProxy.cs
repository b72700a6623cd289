/*
 * Base for components that show a prefab, loaded by name and bundle id or given directly, as a
 * child of their own object. Each change marks the asset not ready and waits until the object is
 * active in the hierarchy. It then destroys the current instance and instantiates the new one. The
 * required PrefabInflator restores the instance's named assets, and the instance is parented with
 * the cached layer and given its active state. WaitForAssetReady ends once ProcessAsset has
 * finished.
 */
using System.Collections;
using BridaFen.ABM;
using UnityEngine;

[RequireComponent(typeof(PrefabInflator))]
public class PrefabProxy : BaseProxy<GameObject>
{
    protected PrefabInflator inflator;
    protected GameObject prefab;
    protected Coroutine updateOperation;
    protected bool assetReady = false;
    protected int cachedLayer = -1;
    public long downloadStartTS;
	public GameObject debugPrefab;

    public bool AssetReady
    {
        get { return assetReady; }
    }

    public GameObject Prefab
    {
        get { return prefab; }
    }

    protected virtual void Awake()
    {
        inflator = GetComponent<PrefabInflator>();
    }

    public virtual IEnumerator ChangeAssetCoroutine(string assetName, int bundleId, int layer = -1, bool activeState = true)
    {
        assetReady = false;
        this.assetName = assetName;
        this.bundleId = bundleId;
        // A layer of -1 means this object's own layer. The result is kept in a field so
        // ProcessAsset can use it.
        cachedLayer = (layer == -1 ? gameObject.layer : layer);

        // Delay if current gameObject is inside an inactive parent.
        while (!gameObject.activeInHierarchy)
            yield return null;

        // The base DestroyPrefabCoroutine destroys before its only yield, and StartCoroutine runs
        // up to that first yield at once, so the old instance is gone before the new one is made.
        StartCoroutine(DestroyPrefabCoroutine());

        if (debugPrefab != null) {
            PopupManager.ShowPopup(PopupDataModel.Ok("DebugPrefab in Scene!!",
                string.Format("Please remove the debug prefab. Location: {0}", gameObject.PathName()),
            	SceneRegistry.GenericPopUpScene));
            yield break;
        }

        // Try to load from Resources
        GameObject localAsset = AssetBundleManager.instance.GetAssetInResources<GameObject>(assetName, bundleId);

        if (localAsset != null)
        {
            yield return StartCoroutine(ProcessAsset(localAsset, activeState));
            yield break;
        } 

        // When no local copy exists and both the name and bundle id are set, the base proxy's
        // update runs with download on. Retry on failure is on only when the prefab is meant to be
        // shown active.
        if (!string.IsNullOrEmpty(assetName) && bundleId != -1) {
            yield return StartCoroutine(UpdateAsset(autodownload:true, retryOnFail:activeState));
        }
    }

    public IEnumerator ChangeAssetCoroutine(GameObject originalPrefab, int layer = -1, bool activeState = true)
    {
        assetReady = false;
        assetName = null;
        bundleId = -1;
        cachedLayer = layer;

        // Delay if current gameObject is inside an inactive parent.
        while (!gameObject.activeInHierarchy)
            yield return null;

        StartCoroutine(DestroyPrefabCoroutine());
        yield return StartCoroutine(ProcessAsset(originalPrefab, activeState));
    }

    protected override IEnumerator ProcessAsset(GameObject p, bool activeState)
    {       
        prefab = Instantiate(p) as GameObject;
        inflator.Inflate(prefab);

        // Attach as a (normalized) child to the node, then set the node's layer on all the children.
        transform.MakeChild(prefab.transform, cachedLayer);

        prefab.SetActive(activeState);
        assetReady = true;
        yield break;
    }

    public static void ReSetShadersIfAny(GameObject target)
    {
        // Search and re-set all children materials because of variants !
        Renderer[] renderers = target.GetComponentsInChildren<Renderer>(true);
        if (renderers != null && renderers.Length > 0)
            ReSetShadersIfAny(renderers);
    }

    private static void ReSetShadersIfAny(Renderer[] renderers)
    {
        foreach (Renderer renderer in renderers)
        {
            Material[] loadedMats = renderer.sharedMaterials;

            string[] cachedShaders = new string[loadedMats.Length];

            // All shader names are gathered before any lookup. A null material or shader leaves a
            // null name and is skipped in the second pass. For example, with two materials where
            // the second is null, only the first goes through Shader.Find, and it is reassigned
            // only if a shader of that name is found.
            for (int i = 0; i < loadedMats.Length; i++)
            {
                if (loadedMats[i] == null || loadedMats[i].shader == null)
                    continue;

                cachedShaders[i] = loadedMats[i].shader.name;
            }

            for (int i = 0; i < loadedMats.Length; i++)
            {
                if (cachedShaders[i] == null)
                    continue;

                Shader proxyShader = Shader.Find(cachedShaders[i]);
                if (proxyShader != null)
                    loadedMats[i].shader = proxyShader;
            }
        }
    }

    public virtual IEnumerator WaitForAssetReady()
    {
        while (!assetReady)
            yield return null;
    }

    protected virtual IEnumerator DestroyPrefabCoroutine()
    {
        if (Prefab != null)
        {
            Destroy(Prefab);
        }

        prefab = null;

        yield break;
    }
}
