// Stand-in for NGUI's UITable (Tasharen NGUI): lays its active children out in one row, left to right, each cell as wide as its child, their tops on the table's.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	Bounds mBounds;

	/// <summary>
	/// The bounds of the children as laid out by the last Reposition, in the table's space.
	/// </summary>
	public Bounds bounds
	{
		get { return mBounds; }
	}

	/// <summary>
	/// The children that take a cell (the active ones), in the table's order.
	/// </summary>
	public List<Transform> GetChildList()
	{
		List<Transform> children = new List<Transform>();
		for( int i = 0; i < transform.childCount; i++ )
		{
			Transform child = transform.GetChild( i );
			if( child.gameObject.activeSelf )
				children.Add( child );
		}
		return children;
	}

	void Start()
	{
		Reposition();
	}

	/// <summary>
	/// Places the children in their cells now, each with the top-left of its widgets' bounds at the top-left of its cell.
	/// </summary>
	public void Reposition()
	{
		float x = 0f;
		foreach( Transform child in GetChildList() )
		{
			Bounds cell = NGUIMath.CalculateRelativeWidgetBounds( child, child );
			Vector3 scale = child.localScale;
			Vector3 min = Vector3.Scale( cell.min, scale );
			Vector3 max = Vector3.Scale( cell.max, scale );
			child.localPosition = new Vector3( x - min.x, -max.y, child.localPosition.z );
			x += Mathf.Max( 0f, max.x - min.x );
		}
		mBounds = NGUIMath.CalculateRelativeWidgetBounds( transform, transform );
	}
}
