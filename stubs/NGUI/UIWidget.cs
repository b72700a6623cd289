// Stand-in for NGUI's UIWidget (Tasharen NGUI): a rectangle of the UI centred on its transform, holding its colour, size and depth; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;

	/// <summary>
	/// When set, a BoxCollider on the widget follows the widget's size.
	/// </summary>
	public bool autoResizeBoxCollider;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width
	{
		get { return mWidth; }
		set
		{
			mWidth = Mathf.Max( 0, value );
			ResizeCollider();
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			mHeight = Mathf.Max( 0, value );
			ResizeCollider();
		}
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>
	/// Shown: active, enabled and not faded out.
	/// </summary>
	public bool isVisible
	{
		get { return isActiveAndEnabled && finalAlpha > 0.001f; }
	}

	/// <summary>
	/// The four corners (bottom-left, top-left, top-right, bottom-right) in the widget's own space.
	/// </summary>
	public Vector3[] localCorners
	{
		get
		{
			float x = mWidth * 0.5f;
			float y = mHeight * 0.5f;
			return new[] { new Vector3( -x, -y ), new Vector3( -x, y ), new Vector3( x, y ), new Vector3( x, -y ) };
		}
	}

	public Vector3[] worldCorners
	{
		get
		{
			Vector3[] corners = localCorners;
			for( int i = 0; i < corners.Length; i++ )
				corners[i] = transform.TransformPoint( corners[i] );
			return corners;
		}
	}

	/// <summary>
	/// Puts the widget on whole pixels; sprites also take their sprite's size.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3( Mathf.Round( p.x ), Mathf.Round( p.y ), Mathf.Round( p.z ) );
	}

	void ResizeCollider()
	{
		if( !autoResizeBoxCollider )
			return;
		BoxCollider box = GetComponent<BoxCollider>();
		if( box != null )
		{
			box.center = Vector3.zero;
			box.size = new Vector3( mWidth, mHeight, box.size.z );
		}
	}
}
