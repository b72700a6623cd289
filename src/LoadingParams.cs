using UnityEngine;

/// <summary>
/// Enumeration used when the LoadingPopup is opened.
/// Unity doesn't know when the scene has been completely loaded.
/// Setting this you inform which elements of the loading popup should be disabled when all assets has been loaded.
/// </summary>
[System.Flags]
public enum LoadingParams
{
	/// <summary>
	/// Nothing is 1, not 0; default(LoadingParams) is 0 and matches no flag.
	/// </summary>
	Nothing = 1,
	Small = 2,
	Full = 4,
	Splash = 8,
	BgmMusic = 16
}
