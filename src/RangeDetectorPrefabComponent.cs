using UnityEngine;

/// <summary>
/// The ring that shows a range on the map; its renderer is tinted to tell what the range is for.
/// </summary>
public class RangeDetectorPrefabComponent : MonoBehaviour
{
	public MeshRenderer rangeDetectorMeshRenderer;

	void Awake()
	{
		if (rangeDetectorMeshRenderer == null)
		{
			rangeDetectorMeshRenderer = GetComponentInChildren<MeshRenderer>();
		}
		if (rangeDetectorMeshRenderer == null)
		{
			rangeDetectorMeshRenderer = gameObject.AddComponent<MeshRenderer>();
		}
	}
}
