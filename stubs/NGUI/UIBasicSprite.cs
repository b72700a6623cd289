// Stand-in for NGUI's UIBasicSprite (Tasharen NGUI): what sprites and textures share: how much of a filled one shows.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
	[SerializeField] protected float mFillAmount = 1f;

	/// <summary>
	/// The shown part of a filled sprite, 0 to 1.
	/// </summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01( value ); }
	}
}
