/*
 * Pairs an asset name with an int bundle id, as a value type.
 */
using UnityEngine;

public struct AssetBundleInfo 
{
    public string assetName;
    public int bundleId;
}
