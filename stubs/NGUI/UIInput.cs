// Stand-in for NGUI's UIInput (Tasharen NGUI): a text field holding its value, shown on its label (or the default text when empty), running onChange when the value changes.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	/// <summary>
	/// The input whose onChange delegates are running.
	/// </summary>
	public static UIInput current;

	public UILabel label;

	/// <summary>
	/// Longest value kept; 0 for no limit.
	/// </summary>
	public int characterLimit;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mValue = "";
	[SerializeField] string mDefaultText = "";

	/// <summary>
	/// The text typed; setting it updates the label and runs onChange if it changed.
	/// </summary>
	public string value
	{
		get { return mValue; }
		set
		{
			string text = value ?? "";
			if( characterLimit > 0 && text.Length > characterLimit )
				text = text.Substring( 0, characterLimit );
			if( text == mValue )
				return;
			mValue = text;
			UpdateLabel();
			if( current == null )
			{
				current = this;
				try
				{
					EventDelegate.Execute( onChange );
				}
				finally
				{
					current = null;
				}
			}
		}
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
