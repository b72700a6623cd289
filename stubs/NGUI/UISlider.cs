// Stand-in for NGUI's UISlider (Tasharen NGUI): a progress bar that the player drags; its value follows the drag along the foreground's width, and onDragFinished is called on release.
using UnityEngine;

public class UISlider : UIProgressBar
{
	/// <summary>
	/// The UI was pressed on the slider (true) or let go (false).
	/// </summary>
	void OnPress( bool isPressed )
	{
		if( !isPressed && enabled && onDragFinished != null )
			onDragFinished();
	}

	/// <summary>
	/// A drag of delta screen pixels moves the value by its share of the foreground's width.
	/// </summary>
	void OnDrag( Vector2 delta )
	{
		if( !enabled )
			return;
		float length = FullLength();
		if( length <= 0f )
			return;
		UIRoot root = GetComponentInParent<UIRoot>();
		float pixels = root != null ? root.pixelSizeAdjustment : 1f;
		value = value + delta.x * pixels / length;
	}
}
