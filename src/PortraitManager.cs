using UnityEngine;

/// <summary>
/// Sits on a portrait prefab and points at the texture that draws the portrait, for the screens that
/// tint or mask it. Each portrait prefab lays its texture out differently.
/// </summary>
public class PortraitManager : MonoBehaviour
{
	public UITexture portrait;

	void Awake()
	{
		// A prefab that does not name its texture uses the first one it holds.
		if (portrait == null)
		{
			portrait = GetComponentInChildren<UITexture>();
		}
	}
}
