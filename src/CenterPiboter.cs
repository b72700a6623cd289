using UnityEngine;

/// <summary>
/// Moves the pivot of a wrapper to the centre of what it holds: the children are shifted so the
/// bounds of their widgets are centred on the wrapper's origin, and a table that lays out the
/// wrappers by their origins lines the contents up whatever pivot each item was made with.
/// </summary>
public class CenterPiboter : MonoBehaviour
{
	public void Configure()
	{
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
		Vector3 offset = new Vector3(bounds.center.x, bounds.center.y, 0f);
		if (offset == Vector3.zero)
		{
			return;
		}

		foreach (Transform child in transform)
		{
			child.localPosition -= offset;
		}
	}
}
