using System;

/// <summary>
/// A screen asset (a prefab shown by a screen or an event), found by its id among the general or
/// event assets. It carries only the asset reference of AssetDM and reads and writes as one.
/// </summary>
[Serializable]
public class AssetScreenDM : AssetDM
{
	public AssetScreenDM()
	{
	}
}
