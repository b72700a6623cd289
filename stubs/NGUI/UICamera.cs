// Stand-in for NGUI's UICamera (Tasharen NGUI): turns the stand-in's mouse and touch input into UI messages (OnPress, OnDrag, OnClick, ...) sent to the collider hit, and blocks them while the game asks it to.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme
	{
		Mouse,
		Touch,
		Controller,
	}

	/// <summary>
	/// The enabled UI cameras, deepest first.
	/// </summary>
	public static readonly List<UICamera> list = new List<UICamera>();

	/// <summary>
	/// The kind of input last used; the game runs on touch screens.
	/// </summary>
	public static ControlScheme currentScheme = ControlScheme.Touch;

	/// <summary>
	/// The object under the pointer.
	/// </summary>
	public static GameObject hoveredObject;

	/// <summary>
	/// How far the pointer may move before a press stops being a click, in pixels.
	/// </summary>
	public float touchClickThreshold = 40f;

	static GameObject mSelected;
	static GameObject pressedObject;
	static Vector2 pressPosition;
	static Vector2 lastPosition;
	static bool dragged;
	static bool blocking;
	static bool blockingPaused;

	/// <summary>
	/// The selected object; changing it sends OnSelect(false) to the old one and OnSelect(true) to the new one.
	/// </summary>
	public static GameObject selectedObject
	{
		get { return mSelected; }
		set
		{
			if( mSelected == value )
				return;
			GameObject old = mSelected;
			mSelected = value;
			Notify( old, "OnSelect", false );
			Notify( value, "OnSelect", true );
		}
	}

	/// <summary>
	/// The UI camera that handles input: the first enabled one.
	/// </summary>
	public static UICamera eventHandler
	{
		get
		{
			foreach( UICamera cam in list )
			{
				if( cam != null && cam.isActiveAndEnabled )
					return cam;
			}
			return null;
		}
	}

	/// <summary>
	/// The Camera of the event handler.
	/// </summary>
	public static Camera mainCamera
	{
		get
		{
			UICamera handler = eventHandler;
			return handler != null ? handler.cachedCamera : null;
		}
	}

	public Camera cachedCamera
	{
		get { return GetComponent<Camera>(); }
	}

	/// <summary>
	/// Blocks the UI's input until StopBlockingInput.
	/// </summary>
	public static void StartBlockingInput()
	{
		blocking = true;
	}

	public static void StopBlockingInput()
	{
		blocking = false;
	}

	/// <summary>
	/// Suspends blocking: input goes through, even while blocking is started, until ContinueBlockingInput.
	/// </summary>
	public static void PauseBlockingInput()
	{
		blockingPaused = true;
	}

	/// <summary>
	/// Ends a pause: a started blocking blocks again.
	/// </summary>
	public static void ContinueBlockingInput()
	{
		blockingPaused = false;
	}

	public static bool IsBlockingInput()
	{
		return blocking && !blockingPaused;
	}

	/// <summary>
	/// Sends a UI message to an active object, unless input is blocked.
	/// </summary>
	public static void Notify( GameObject go, string funcName, object obj )
	{
		if( go == null || !go.activeInHierarchy || IsBlockingInput() )
			return;
		go.SendMessage( funcName, obj, SendMessageOptions.DontRequireReceiver );
	}

	void OnEnable()
	{
		list.Add( this );
		list.Sort( ( a, b ) => Depth( b ).CompareTo( Depth( a ) ) );
	}

	void OnDisable()
	{
		list.Remove( this );
	}

	static float Depth( UICamera cam )
	{
		Camera c = cam.cachedCamera;
		return c != null ? c.depth : 0f;
	}

	/// <summary>
	/// The event handler reads the first touch (or the mouse) once a frame.
	/// </summary>
	void Update()
	{
		if( eventHandler != this )
			return;
		if( Input.touchCount > 0 )
		{
			Touch touch = Input.GetTouch( 0 );
			currentScheme = ControlScheme.Touch;
			bool down = touch.phase == TouchPhase.Began;
			bool up = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
			ProcessPointer( touch.position, down, !down && !up, up );
		}
		else if( Input.GetMouseButtonDown( 0 ) || Input.GetMouseButton( 0 ) || Input.GetMouseButtonUp( 0 ) || pressedObject != null )
		{
			currentScheme = ControlScheme.Mouse;
			Vector3 mouse = Input.mousePosition;
			ProcessPointer( new Vector2( mouse.x, mouse.y ), Input.GetMouseButtonDown( 0 ), Input.GetMouseButton( 0 ), !Input.GetMouseButton( 0 ) );
		}
	}

	void ProcessPointer( Vector2 position, bool down, bool held, bool up )
	{
		if( down )
		{
			pressedObject = Raycast( position );
			pressPosition = lastPosition = position;
			dragged = false;
			if( pressedObject != null )
			{
				Notify( pressedObject, "OnPress", true );
				selectedObject = pressedObject;
			}
			return;
		}
		if( pressedObject == null )
			return;
		Vector2 delta = position - lastPosition;
		lastPosition = position;
		if( delta != Vector2.zero )
		{
			if( ( position - pressPosition ).magnitude > touchClickThreshold )
				dragged = true;
			Notify( pressedObject, "OnDrag", delta );
		}
		if( up || !held )
		{
			GameObject released = pressedObject;
			pressedObject = null;
			Notify( released, "OnPress", false );
			if( !dragged && Raycast( position ) == released )
				Notify( released, "OnClick", null );
		}
	}

	/// <summary>
	/// The object of the nearest enabled collider under the screen point, through the UI cameras deepest first.
	/// </summary>
	static GameObject Raycast( Vector2 position )
	{
		foreach( UICamera cam in list.ToArray() )
		{
			Camera c = cam.cachedCamera;
			if( c == null || !cam.isActiveAndEnabled )
				continue;
			RaycastHit hit;
			if( Physics.Raycast( c.ScreenPointToRay( position ), out hit, float.PositiveInfinity, c.cullingMask ) )
				return hit.collider.gameObject;
		}
		return null;
	}
}
