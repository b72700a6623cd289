// Stand-in for NGUI's UIDraggableCamera (Tasharen NGUI): a camera that the player drags over the UI content, going on with momentum after release and springing back within the content's bounds.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UIDraggableCamera : MonoBehaviour
{
	/// <summary>
	/// The content whose widgets' bounds the camera's view is kept within.
	/// </summary>
	public Transform rootForBounds;

	/// <summary>
	/// How a drag moves the camera along each axis; (0, 1) drags vertically only.
	/// </summary>
	public Vector2 scale = Vector2.one;

	/// <summary>
	/// How far the content's bounds reach beyond its widgets: to the right (x) and downwards (y).
	/// </summary>
	public Vector2 draggableCameraMargin;

	/// <summary>
	/// The drag's velocity, in UI units a frame, kept after release and slowed down each frame.
	/// </summary>
	protected Vector2 mMomentum;

	/// <summary>
	/// The move the momentum made on the last frame.
	/// </summary>
	protected Vector2 currentMomentum;
	protected bool mPressed;
	protected bool mDragStarted;
	protected UIRoot mRoot;

	public bool isVertical
	{
		get { return Mathf.Abs( scale.y ) > Mathf.Abs( scale.x ); }
	}

	protected virtual void Awake()
	{
		mRoot = NGUITools.FindInParents<UIRoot>( gameObject );
	}

	protected virtual void Start()
	{
		if( mRoot == null )
			mRoot = NGUITools.FindInParents<UIRoot>( gameObject );
	}

	/// <summary>
	/// The move (current position minus wanted) that would bring the camera's view within the content's bounds, in world units.
	/// </summary>
	protected virtual Vector3 CalculateConstrainOffset()
	{
		Camera cam = camera;
		if( rootForBounds == null || rootForBounds.childCount == 0 || cam == null )
			return Vector3.zero;
		Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds( rootForBounds );
		Vector3 margin = Vector3.Scale( new Vector3( draggableCameraMargin.x, draggableCameraMargin.y, 0f ), rootForBounds.lossyScale );
		Vector2 minArea = new Vector2( bounds.min.x, bounds.min.y - Mathf.Abs( margin.y ) );
		Vector2 maxArea = new Vector2( bounds.max.x + Mathf.Abs( margin.x ), bounds.max.y );
		Rect r = cam.rect;
		Vector3 viewMin = cam.ScreenToWorldPoint( new Vector3( r.xMin * Screen.width, r.yMin * Screen.height, 0f ) );
		Vector3 viewMax = cam.ScreenToWorldPoint( new Vector3( r.xMax * Screen.width, r.yMax * Screen.height, 0f ) );
		Vector2 move = NGUIMath.ConstrainRect( viewMin, viewMax, minArea, maxArea );
		return new Vector3( -move.x, -move.y, 0f );
	}

	/// <summary>
	/// Brings the view within the content's bounds, at once or with a spring; false if it already was.
	/// </summary>
	public virtual bool ConstrainToBounds( bool immediate )
	{
		Vector3 offset = CalculateConstrainOffset();
		if( offset.sqrMagnitude <= 0.000001f )
			return false;
		if( immediate )
		{
			transform.position -= offset;
		}
		else
		{
			SpringPosition sp = SpringPosition.Begin( gameObject, transform.position - offset, 13f );
			sp.worldSpace = true;
			sp.ignoreTimeScale = true;
		}
		return true;
	}

	/// <summary>
	/// A press stops the camera; the release lets it go on with its momentum and springs it back within bounds.
	/// </summary>
	public virtual void Press( bool isPressed )
	{
		if( isPressed )
		{
			mDragStarted = false;
			mMomentum = Vector2.zero;
			SpringPosition sp = GetComponent<SpringPosition>();
			if( sp != null )
				sp.enabled = false;
		}
		mPressed = isPressed;
		if( !isPressed )
			ConstrainToBounds( false );
	}

	/// <summary>
	/// Moves the camera against a drag of delta screen pixels, so the content follows the finger; the first drag event
	/// of a press only starts the drag, so the content does not jump.
	/// </summary>
	public virtual void Drag( Vector2 delta )
	{
		if( !mDragStarted )
		{
			mDragStarted = true;
			return;
		}
		mDragStarted = true;
		if( mRoot != null )
			delta *= mRoot.pixelSizeAdjustment;
		Vector2 offset = Vector2.Scale( delta, -scale );
		transform.localPosition += new Vector3( offset.x, offset.y, 0f );
		mMomentum = Vector2.Lerp( mMomentum, offset, 0.67f );
	}

	/// <summary>
	/// After release, moves the camera by its momentum, slowing it down, and springs it back when it leaves the bounds.
	/// </summary>
	protected virtual void Update()
	{
		if( mPressed )
		{
			SpringPosition sp = GetComponent<SpringPosition>();
			if( sp != null )
				sp.enabled = false;
			return;
		}
		if( mMomentum.magnitude <= 0.01f )
		{
			mMomentum = Vector2.zero;
			currentMomentum = Vector2.zero;
			return;
		}
		float frames = Time.unscaledDeltaTime * 60f;
		currentMomentum = mMomentum * frames;
		transform.localPosition += new Vector3( currentMomentum.x, currentMomentum.y, 0f );
		mMomentum *= Mathf.Pow( 0.9f, frames );
		if( ConstrainToBounds( false ) )
		{
			mMomentum = Vector2.zero;
		}
		else
		{
			SpringPosition sp = GetComponent<SpringPosition>();
			if( sp != null )
				sp.enabled = false;
		}
	}
}
