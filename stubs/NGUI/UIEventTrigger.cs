// Stand-in for NGUI's UIEventTrigger (Tasharen NGUI): runs delegate lists wired in the scene when its object gets the UI's messages (click, press, release, hover).
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	/// <summary>
	/// The trigger whose delegates are running.
	/// </summary>
	public static UIEventTrigger current;

	public List<EventDelegate> onHoverOver = new List<EventDelegate>();
	public List<EventDelegate> onHoverOut = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onDoubleClick = new List<EventDelegate>();

	void Run( List<EventDelegate> list )
	{
		if( current != null || !enabled )
			return;
		current = this;
		try
		{
			EventDelegate.Execute( list );
		}
		finally
		{
			current = null;
		}
	}

	void OnHover( bool isOver )
	{
		Run( isOver ? onHoverOver : onHoverOut );
	}

	void OnPress( bool pressed )
	{
		Run( pressed ? onPress : onRelease );
	}

	void OnClick()
	{
		Run( onClick );
	}

	void OnDoubleClick()
	{
		Run( onDoubleClick );
	}
}
