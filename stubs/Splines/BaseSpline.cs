// Stand-in for the splines asset's BaseSpline (UniSpline): a smooth Catmull-Rom curve through control points, measured by
// length, and its SplineIterator that gives the point and direction at a distance along it.
using System.Collections.Generic;
using UnityEngine;

public class BaseSpline
{
	const int SamplesPerSegment = 20;

	readonly List<Vector3> samples = new List<Vector3>();
	readonly List<float> distances = new List<float>();

	/// <summary>
	/// The curve's length, in the control points' units.
	/// </summary>
	public float Length { get; private set; }

	/// <summary>
	/// The curve passes through every control point, in order; the end points are its ends.
	/// </summary>
	public BaseSpline( IList<Vector3> controlPoints )
	{
		int count = controlPoints == null ? 0 : controlPoints.Count;
		if( count == 0 )
		{
			samples.Add( Vector3.zero );
			distances.Add( 0f );
			return;
		}
		samples.Add( controlPoints[0] );
		distances.Add( 0f );
		for( int segment = 0; segment < count - 1; segment++ )
		{
			for( int s = 1; s <= SamplesPerSegment; s++ )
			{
				Vector3 p = CatmullRom( controlPoints, segment, (float)s / SamplesPerSegment );
				Length += Vector3.Distance( samples[samples.Count - 1], p );
				samples.Add( p );
				distances.Add( Length );
			}
		}
	}

	public SplineIterator GetIterator()
	{
		return new SplineIterator( this );
	}

	static Vector3 CatmullRom( IList<Vector3> points, int segment, float t )
	{
		Vector3 p0 = points[Mathf.Max( segment - 1, 0 )];
		Vector3 p1 = points[segment];
		Vector3 p2 = points[segment + 1];
		Vector3 p3 = points[Mathf.Min( segment + 2, points.Count - 1 )];
		float t2 = t * t, t3 = t2 * t;
		return 0.5f * ( 2f * p1 + ( p2 - p0 ) * t + ( 2f * p0 - 5f * p1 + 4f * p2 - p3 ) * t2 + ( 3f * p1 - p0 - 3f * p2 + p3 ) * t3 );
	}

	/// <summary>
	/// The index of the sample at or just past that distance (at least 1 when the curve has two samples).
	/// </summary>
	int SampleAt( float distance )
	{
		int i = distances.BinarySearch( distance );
		if( i < 0 )
			i = ~i;
		return Mathf.Clamp( i, Mathf.Min( 1, samples.Count - 1 ), samples.Count - 1 );
	}

	Vector3 PositionAt( float distance )
	{
		if( samples.Count == 1 )
			return samples[0];
		int i = SampleAt( distance );
		float span = distances[i] - distances[i - 1];
		return Vector3.Lerp( samples[i - 1], samples[i], span <= 0f ? 1f : ( distance - distances[i - 1] ) / span );
	}

	Vector3 TangentAt( float distance )
	{
		if( samples.Count == 1 )
			return Vector3.zero;
		int i = SampleAt( distance );
		// Skips repeated samples (control points on top of each other).
		int j = i;
		while( j > 1 && distances[j] - distances[j - 1] <= 0f )
			j--;
		while( i < samples.Count - 1 && distances[i] - distances[i - 1] <= 0f )
			i++;
		Vector3 d = samples[i] - samples[i - 1];
		if( d == Vector3.zero )
			d = samples[j] - samples[j - 1];
		return d.normalized;
	}

	/// <summary>
	/// A point that moves along the spline by distance: SetOffset places it, GetPosition and GetTangent read it, in the
	/// spline's own space or, after SetTransform, in world space.
	/// </summary>
	public class SplineIterator
	{
		readonly BaseSpline spline;
		Transform transform;
		float offset;

		internal SplineIterator( BaseSpline spline )
		{
			this.spline = spline;
		}

		/// <summary>
		/// Positions and tangents are given through this transform (the spline's control points are local to it).
		/// </summary>
		public void SetTransform( Transform transform )
		{
			this.transform = transform;
		}

		/// <summary>
		/// Moves to that distance from the start, kept between 0 and the spline's length.
		/// </summary>
		public void SetOffset( float offset )
		{
			this.offset = Mathf.Clamp( offset, 0f, spline.Length );
		}

		/// <summary>
		/// How far along the spline the iterator is, 0 to 1 (1 on a spline of no length).
		/// </summary>
		public float GetOffsetPercent()
		{
			return spline.Length <= 0f ? 1f : offset / spline.Length;
		}

		public Vector3 GetPosition()
		{
			Vector3 p = spline.PositionAt( offset );
			return transform == null ? p : transform.TransformPoint( p );
		}

		/// <summary>
		/// The spline's direction of travel there, of unit length.
		/// </summary>
		public Vector3 GetTangent()
		{
			Vector3 t = spline.TangentAt( offset );
			return transform == null ? t : transform.TransformDirection( t ).normalized;
		}
	}
}
