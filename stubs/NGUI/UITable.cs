// Stand-in for NGUI's UITable (Tasharen NGUI): lays its children out in a table, row by row, each cell as wide as its column's widest child and as high as its row's highest, with padding around.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public delegate void OnReposition();

	public enum Direction
	{
		Down,
		Up,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
	}

	/// <summary>
	/// Cells a row; 0 puts every child in one row.
	/// </summary>
	public int columns;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;

	/// <summary>
	/// Inactive children take no cell.
	/// </summary>
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;
	public OnReposition onReposition;

	bool mReposition;
	Bounds mBounds;

	/// <summary>
	/// Asks for a layout at the end of the frame.
	/// </summary>
	public bool repositionNow
	{
		set
		{
			if( value )
			{
				mReposition = true;
				enabled = true;
			}
		}
	}

	/// <summary>
	/// The bounds of the children as laid out by the last Reposition, in the table's space.
	/// </summary>
	public Bounds bounds
	{
		get { return mBounds; }
	}

	/// <summary>
	/// The children that take a cell, in the table's order.
	/// </summary>
	public List<Transform> GetChildList()
	{
		List<Transform> children = new List<Transform>();
		for( int i = 0; i < transform.childCount; i++ )
		{
			Transform child = transform.GetChild( i );
			if( !hideInactive || child.gameObject.activeSelf )
				children.Add( child );
		}
		if( sorting == Sorting.Alphabetic )
			children.Sort( ( a, b ) => string.CompareOrdinal( a.name, b.name ) );
		else if( sorting == Sorting.Horizontal )
			children.Sort( ( a, b ) => a.localPosition.x.CompareTo( b.localPosition.x ) );
		else if( sorting == Sorting.Vertical )
			children.Sort( ( a, b ) => b.localPosition.y.CompareTo( a.localPosition.y ) );
		return children;
	}

	void Start()
	{
		Reposition();
	}

	void LateUpdate()
	{
		if( mReposition )
			Reposition();
	}

	/// <summary>
	/// Places the children in their cells now, each with the top-left of its widgets' bounds at the top-left of its cell
	/// (bottom-left, rows going up, for Direction.Up), then calls onReposition.
	/// </summary>
	public void Reposition()
	{
		mReposition = false;
		List<Transform> children = GetChildList();
		int count = children.Count;
		int cols = columns > 0 ? columns : Mathf.Max( 1, count );
		int rows = count == 0 ? 0 : ( count + cols - 1 ) / cols;
		Bounds[] cells = new Bounds[count];
		float[] colWidth = new float[cols];
		float[] rowHeight = new float[rows];
		for( int i = 0; i < count; i++ )
		{
			cells[i] = NGUIMath.CalculateRelativeWidgetBounds( children[i], children[i] );
			Vector3 size = Vector3.Scale( cells[i].size, children[i].localScale );
			colWidth[i % cols] = Mathf.Max( colWidth[i % cols], size.x );
			rowHeight[i / cols] = Mathf.Max( rowHeight[i / cols], size.y );
		}

		float y = 0f;
		for( int row = 0; row < rows; row++ )
		{
			float x = 0f;
			for( int col = 0; col < cols; col++ )
			{
				int i = row * cols + col;
				if( i >= count )
					break;
				Transform child = children[i];
				Vector3 scale = child.localScale;
				Vector3 min = Vector3.Scale( cells[i].min, scale );
				Vector3 max = Vector3.Scale( cells[i].max, scale );
				float px = x + padding.x - min.x;
				float py = direction == Direction.Down ? -y - padding.y - max.y : y + padding.y - min.y;
				child.localPosition = new Vector3( px, py, child.localPosition.z );
				x += colWidth[col] + padding.x * 2f;
			}
			y += rowHeight[row] + padding.y * 2f;
		}

		mBounds = NGUIMath.CalculateRelativeWidgetBounds( transform, transform );
		if( onReposition != null )
			onReposition();
	}
}
