// Stand-in for the splines asset's UniSplineComponent (UniSpline): a map path, a spline through the control points it holds
// (local to its transform), with the id the map finds it by and where its exit indicator goes.
using System.Collections.Generic;
using UnityEngine;

public class UniSplineComponent : MonoBehaviour
{
	/// <summary>
	/// The path's name, the key of MapObject.paths and of the subwaves' pathName.
	/// </summary>
	public string uniSplineId;

	/// <summary>
	/// Whether the map shows an exit indicator where the path ends.
	/// </summary>
	public bool showExitIndicator;

	/// <summary>
	/// The points the path goes through, in order, local to this object.
	/// </summary>
	public List<Vector3> controlPoints = new List<Vector3>();

	BaseSpline spline;
	Vector3[] builtFrom;

	/// <summary>
	/// The spline through the current control points (made again when they change).
	/// </summary>
	public BaseSpline Spline
	{
		get
		{
			if( spline == null || !SamePoints() )
			{
				builtFrom = controlPoints.ToArray();
				spline = new BaseSpline( builtFrom );
			}
			return spline;
		}
	}

	/// <summary>
	/// The world position where the path ends, on the map's plane.
	/// </summary>
	public Vector2 GerExitIndicatorPoint()
	{
		BaseSpline.SplineIterator iterator = EndIterator();
		return iterator.GetPosition();
	}

	/// <summary>
	/// The direction the path leaves in, on the map's plane.
	/// </summary>
	public Vector2 GerExitIndicatorDirection()
	{
		BaseSpline.SplineIterator iterator = EndIterator();
		return ( (Vector2)iterator.GetTangent() ).normalized;
	}

	BaseSpline.SplineIterator EndIterator()
	{
		BaseSpline.SplineIterator iterator = Spline.GetIterator();
		iterator.SetTransform( transform );
		iterator.SetOffset( Spline.Length );
		return iterator;
	}

	bool SamePoints()
	{
		if( builtFrom == null || builtFrom.Length != controlPoints.Count )
			return false;
		for( int i = 0; i < builtFrom.Length; i++ )
		{
			if( builtFrom[i] != controlPoints[i] )
				return false;
		}
		return true;
	}
}
