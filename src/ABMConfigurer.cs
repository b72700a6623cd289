/*
 * Declares what an implementer supplies: a retry count, flags, a data-model asset URL, an
 * int-keyed AssetBundleDM table and an update event.
 */
using System.Collections.Generic;
using System;

public interface ABMConfigurer
{
    event Action OnDataModelUpdated;
    bool GetABMoved();
    void SetABMoved();
    bool IsGameConnected();
    bool LogAssetBundles();
    int GetNetworkRetries();
    bool CompressedAssetBundles();
    string GetDataModelAssetUrl();
    Dictionary<int, AssetBundleDM> GetAssetBundleDictionary();
}
