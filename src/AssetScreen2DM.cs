using System;

/// <summary>
/// A screen asset of the arena events, kept in a table of its own. It is used wherever an
/// AssetScreenDM is.
/// </summary>
[Serializable]
public class AssetScreen2DM : AssetScreenDM
{
	public AssetScreen2DM()
	{
	}
}
