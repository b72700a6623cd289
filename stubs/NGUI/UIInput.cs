// Stand-in for NGUI's UIInput (Tasharen NGUI): a text field holding its value, shown on its label (or the default text when empty).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;

	[SerializeField] string mValue = "";
	[SerializeField] string mDefaultText = "";

	/// <summary>
	/// The text typed.
	/// </summary>
	public string value
	{
		get { return mValue; }
	}

	/// <summary>
	/// The text the label shows while the value is empty.
	/// </summary>
	public string defaultText
	{
		get { return mDefaultText; }
		set
		{
			mDefaultText = value ?? "";
			UpdateLabel();
		}
	}

	void Start()
	{
		UpdateLabel();
	}

	void UpdateLabel()
	{
		if( label != null )
			label.text = string.IsNullOrEmpty( mValue ) ? mDefaultText : mValue;
	}
}
