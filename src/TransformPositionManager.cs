using UnityEngine;

/// <summary>
/// Marks a store list item with where the list stops when it scrolls to the item: with the item at
/// the list's left or right margin (horizontal lists) or at its top margin (vertical ones).
/// </summary>
public class TransformPositionManager : MonoBehaviour
{
	public enum ScrollPosition
	{
		STOP_LEFT_MARGIN,
		STOP_RIGHT_MARGIN,
		STOP_TOP_MARGIN
	}

	public ScrollPosition scrollPosition;
}
