// Stand-in for NGUI's UIBasicSprite (Tasharen NGUI): what sprites and textures share, their draw type and how much of a filled one shows.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
		Advanced,
	}

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected float mFillAmount = 1f;

	public Type type
	{
		get { return mType; }
		set { mType = value; }
	}

	/// <summary>
	/// The shown part of a filled sprite, 0 to 1.
	/// </summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01( value ); }
	}
}
