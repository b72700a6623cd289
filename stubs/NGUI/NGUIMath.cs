// Stand-in for NGUI's NGUIMath (Tasharen NGUI): the bounds of the widgets under an object, and the offset that keeps a rectangle inside another.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>
	/// The world bounds of the active widgets under the transform (included); empty bounds at its position if there are none.
	/// </summary>
	public static Bounds CalculateAbsoluteWidgetBounds( Transform content )
	{
		return Encapsulate( content, null );
	}

	/// <summary>
	/// The bounds of the active widgets under content, in relativeTo's space.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds( Transform relativeTo, Transform content )
	{
		return Encapsulate( content, relativeTo );
	}

	static Bounds Encapsulate( Transform content, Transform relativeTo )
	{
		bool found = false;
		Bounds bounds = new Bounds();
		foreach( UIWidget widget in content.GetComponentsInChildren<UIWidget>() )
		{
			if( !widget.enabled )
				continue;
			foreach( Vector3 corner in widget.worldCorners )
			{
				Vector3 p = relativeTo != null ? relativeTo.InverseTransformPoint( corner ) : corner;
				if( found )
					bounds.Encapsulate( p );
				else
				{
					bounds = new Bounds( p, Vector3.zero );
					found = true;
				}
			}
		}
		if( !found )
			bounds = new Bounds( relativeTo != null ? relativeTo.InverseTransformPoint( content.position ) : content.position, Vector3.zero );
		return bounds;
	}

	/// <summary>
	/// How far the rectangle (minRect, maxRect) must move to cover the area (minArea, maxArea) as well as it can:
	/// a rectangle bigger than the area is kept over it, a smaller one is kept inside it.
	/// </summary>
	public static Vector2 ConstrainRect( Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea )
	{
		return new Vector2( ConstrainAxis( minRect.x, maxRect.x, minArea.x, maxArea.x ), ConstrainAxis( minRect.y, maxRect.y, minArea.y, maxArea.y ) );
	}

	static float ConstrainAxis( float min, float max, float minArea, float maxArea )
	{
		if( max - min >= maxArea - minArea )
		{
			if( min > minArea )
				return minArea - min;
			if( max < maxArea )
				return maxArea - max;
			return 0f;
		}
		if( min < minArea )
			return minArea - min;
		if( max > maxArea )
			return maxArea - max;
		return 0f;
	}
}
