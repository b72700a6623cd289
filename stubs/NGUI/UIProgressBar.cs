// Stand-in for NGUI's UIProgressBar (Tasharen NGUI): a value from 0 to 1 shown by its foreground widget's width, running onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public delegate void OnDragFinished();

	/// <summary>
	/// The bar whose onChange delegates are running.
	/// </summary>
	public static UIProgressBar current;

	/// <summary>
	/// The widget that shows the value; the bar's own widget if not set.
	/// </summary>
	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>
	/// Called when the player lets go of the bar after dragging it.
	/// </summary>
	public OnDragFinished onDragFinished;

	[SerializeField] float mValue = 1f;

	int fullWidth = -1;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01( value );
			if( v == mValue )
				return;
			mValue = v;
			ForceUpdate();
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

	protected virtual void Start()
	{
		ForceUpdate();
	}

	/// <summary>
	/// Shows the value on the foreground: the widget's width out of its full width.
	/// </summary>
	public void ForceUpdate()
	{
		UIWidget widget = Foreground();
		if( widget == null )
			return;
		if( fullWidth < 0 )
			fullWidth = widget.width;
		widget.width = Mathf.RoundToInt( fullWidth * mValue );
	}

	UIWidget Foreground()
	{
		return foregroundWidget != null ? foregroundWidget : GetComponent<UIWidget>();
	}

	/// <summary>
	/// The foreground's width at a value of 1.
	/// </summary>
	protected float FullLength()
	{
		UIWidget widget = Foreground();
		if( widget == null )
			return 0f;
		return fullWidth >= 0 ? fullWidth : widget.width;
	}
}
