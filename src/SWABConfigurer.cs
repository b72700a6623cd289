/*
 * Supplies the asset bundle manager's configuration through an explicit implementation of
 * ABMConfigurer, so its members can be reached only through that interface. Settings come from
 * AppConfig, connection state from SessionManager, and the bundle table and data-model URL from
 * client singletons. A preference flag records whether bundles were moved to their new location.
 */
using System.Collections.Generic;
using BridaFen.Common.Singleton;

public class SWABConfigurer : ABMConfigurer
{
    private const string moveAssetBundlesToNewLocationDoneKey = "ABM.MoveAssetBundlesToNewLocationDone";
    private List<System.Action> dmCallbacks;
    private KeyValueStorage storage;

    public SWABConfigurer()
    {
        dmCallbacks = new List<System.Action>();
        storage = KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES);
    }

    event System.Action ABMConfigurer.OnDataModelUpdated
    {
        add
        {
            // Adding the same handler twice keeps a single copy, so one remove detaches it.
            if (!dmCallbacks.Contains(value))
            {
                dmCallbacks.Add(value);
            }
        }
        remove
        {
            dmCallbacks.Remove(value);
        }
    }

    bool ABMConfigurer.GetABMoved()
    {
        // Returns false until SetABMoved stores true under the same key.
        return storage.GetValue(moveAssetBundlesToNewLocationDoneKey, false);
    }

    void ABMConfigurer.SetABMoved()
    {
        storage.SetValue(moveAssetBundlesToNewLocationDoneKey, true);
    }

    bool ABMConfigurer.IsGameConnected()
    {
		return BridaFen.Common.Singleton.
                Singleton<SessionManager>.instance.connectedState == SessionManager.ConnectedState.Connected;
    }
    
    bool ABMConfigurer.LogAssetBundles()
    {
        return AppConfig.logAssetBundles;
    }
    
    int ABMConfigurer.GetNetworkRetries()
    {
        return AppConfig.networkRetries;
    }
    
    bool ABMConfigurer.CompressedAssetBundles()
    {
        return AppConfig.compressedAssetBundles;
    }
    
    string ABMConfigurer.GetDataModelAssetUrl()
    {
        return BridaFen.Common.Singleton.Singleton<InitializationManager>.instance.dataModelAssetUrl;
    }

    Dictionary<int, AssetBundleDM> ABMConfigurer.GetAssetBundleDictionary() {
        return ClientDataModel.current.assetBundlesDM;
    }
}
