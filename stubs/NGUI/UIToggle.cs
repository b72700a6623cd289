// Stand-in for NGUI's UIToggle (Tasharen NGUI): an on/off switch, optionally one of a group where one is on at a time, running its onChange delegates when its value changes.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	/// <summary>
	/// The enabled toggles.
	/// </summary>
	public static readonly List<UIToggle> list = new List<UIToggle>();

	/// <summary>
	/// The toggle whose onChange delegates are running.
	/// </summary>
	public static UIToggle current;

	/// <summary>
	/// Toggles of the same non-zero group are exclusive: turning one on turns the others off.
	/// </summary>
	public int group;

	/// <summary>
	/// Shown (alpha 1) when the toggle is on, hidden when off.
	/// </summary>
	public UIWidget activeSprite;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;
	bool mStarted;

	/// <summary>
	/// The toggle's state. Before Start it sets the starting state; after it, a grouped toggle is only turned off by another of its group.
	/// </summary>
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if( !mStarted )
				startsActive = value;
			else if( group == 0 || value )
				Set( value );
		}
	}

	/// <summary>
	/// The toggle of the group that is on, or null.
	/// </summary>
	public static UIToggle GetActiveToggle( int group )
	{
		foreach( UIToggle toggle in list )
		{
			if( toggle != null && toggle.group == group && toggle.value )
				return toggle;
		}
		return null;
	}

	void OnEnable()
	{
		list.Add( this );
	}

	void OnDisable()
	{
		list.Remove( this );
	}

	/// <summary>
	/// Takes the starting state, running onChange with it.
	/// </summary>
	void Start()
	{
		if( mStarted )
			return;
		mIsActive = !startsActive;
		mStarted = true;
		Set( startsActive );
	}

	/// <summary>
	/// A click flips the toggle.
	/// </summary>
	void OnClick()
	{
		if( enabled )
			value = !value;
	}

	public void Set( bool state )
	{
		if( !mStarted )
		{
			mIsActive = state;
			startsActive = state;
			ShowActiveSprite( state );
			return;
		}
		if( mIsActive == state )
			return;
		if( group != 0 && state )
		{
			foreach( UIToggle other in list.ToArray() )
			{
				if( other != this && other.group == group )
					other.Set( false );
			}
		}
		mIsActive = state;
		ShowActiveSprite( state );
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

	void ShowActiveSprite( bool state )
	{
		if( activeSprite != null )
			activeSprite.alpha = state ? 1f : 0f;
	}
}
