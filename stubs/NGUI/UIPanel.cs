// Stand-in for NGUI's UIPanel (Tasharen NGUI): a group of widgets with its own alpha and depth; its size is the screen's in UI units.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01( value ); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>
	/// The view's width in UI units: the screen scaled by the UI root.
	/// </summary>
	public float width
	{
		get { return Screen.width * PixelSizeAdjustment(); }
	}

	public float height
	{
		get { return Screen.height * PixelSizeAdjustment(); }
	}

	float PixelSizeAdjustment()
	{
		UIRoot root = GetComponentInParent<UIRoot>();
		return root != null ? root.pixelSizeAdjustment : 1f;
	}
}
