// Stand-in for NGUI's UIRoot (Tasharen NGUI): the top of a UI, scaling it so that its height in UI units fits the screen; it can broadcast a message to every UI.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public static readonly List<UIRoot> list = new List<UIRoot>();

	public int manualHeight = 720;

	/// <summary>
	/// The UI's height in UI units: the fixed height.
	/// </summary>
	public int activeHeight
	{
		get { return Mathf.Max( 2, manualHeight ); }
	}

	/// <summary>
	/// UI units per screen pixel.
	/// </summary>
	public float pixelSizeAdjustment
	{
		get { return Screen.height > 0 ? (float)activeHeight / Screen.height : 1f; }
	}

	/// <summary>
	/// Sends the message to every active object under every UI root.
	/// </summary>
	public static void Broadcast( string funcName )
	{
		foreach( UIRoot root in list.ToArray() )
		{
			if( root == null )
				continue;
			foreach( Transform t in root.GetComponentsInChildren<Transform>() )
				t.gameObject.SendMessage( funcName, null, SendMessageOptions.DontRequireReceiver );
		}
	}

	void OnEnable()
	{
		list.Add( this );
	}

	void OnDisable()
	{
		list.Remove( this );
	}

	void Start()
	{
		UpdateScale();
	}

	void Update()
	{
		UpdateScale();
	}

	/// <summary>
	/// Scales the root so that the UI's active height spans two world units, the height of an orthographic camera of size 1.
	/// </summary>
	void UpdateScale()
	{
		float size = 2f / activeHeight;
		transform.localScale = new Vector3( size, size, size );
	}
}
