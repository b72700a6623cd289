// Stand-in for HOTween's Holoville.HOTween.Plugins.PlugVector3Path (HOTween tweening library): moves a Vector3 property
// along a smooth (Catmull-Rom) path from its current value through the given points, at an even speed along the path.
using System.Collections.Generic;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Path : ABSTweenPlugin
	{
		const int SamplesPerSegment = 16;

		readonly Vector3[] given;
		Vector3[] points;
		readonly List<float> lengths = new List<float>();
		readonly List<Vector3> samples = new List<Vector3>();

		public PlugVector3Path( Vector3[] p_path )
		{
			given = p_path;
		}

		public PlugVector3Path( Vector3[] p_path, EaseType p_easeType, bool p_isRelative ) : base( p_easeType, p_isRelative )
		{
			given = p_path;
		}

		/// <summary>
		/// The path starts at the property's value when the tween starts; relative points are offsets from it.
		/// </summary>
		internal override void Begin()
		{
			Vector3 start = (Vector3)accessor.Get();
			points = new Vector3[given.Length + 1];
			points[0] = start;
			for( int i = 0; i < given.Length; i++ )
				points[i + 1] = isRelative ? start + given[i] : given[i];
			BuildLengthTable();
		}

		internal override void SwapForFrom()
		{
			throw new System.NotSupportedException( "HOTween: a path can't be tweened From" );
		}

		internal override void Apply( float eased )
		{
			accessor.Set( PointAtFraction( eased ) );
		}

		void BuildLengthTable()
		{
			samples.Clear();
			lengths.Clear();
			float total = 0f;
			for( int segment = 0; segment < points.Length - 1; segment++ )
			{
				for( int s = segment == 0 ? 0 : 1; s <= SamplesPerSegment; s++ )
				{
					Vector3 p = CatmullRom( segment, (float)s / SamplesPerSegment );
					if( samples.Count > 0 )
						total += Vector3.Distance( samples[samples.Count - 1], p );
					samples.Add( p );
					lengths.Add( total );
				}
			}
			if( samples.Count == 0 )
			{
				samples.Add( points[0] );
				lengths.Add( 0f );
			}
		}

		/// <summary>
		/// The point at the given fraction of the path's length; before 0 or past 1 the path goes on in a straight line.
		/// </summary>
		Vector3 PointAtFraction( float fraction )
		{
			int last = samples.Count - 1;
			float total = lengths[last];
			if( last == 0 || total <= 0f )
				return samples[last];
			if( fraction <= 0f )
				return samples[0] + ( samples[1] - samples[0] ).normalized * fraction * total;
			if( fraction >= 1f )
				return samples[last] + ( samples[last] - samples[last - 1] ).normalized * ( fraction - 1f ) * total;
			float distance = fraction * total;
			int i = lengths.BinarySearch( distance );
			if( i >= 0 )
				return samples[i];
			i = ~i;
			float span = lengths[i] - lengths[i - 1];
			return Vector3.Lerp( samples[i - 1], samples[i], span <= 0f ? 0f : ( distance - lengths[i - 1] ) / span );
		}

		/// <summary>
		/// The Catmull-Rom curve between points[segment] and points[segment + 1], the end points repeated at the ends.
		/// </summary>
		Vector3 CatmullRom( int segment, float t )
		{
			Vector3 p0 = points[Mathf.Max( segment - 1, 0 )];
			Vector3 p1 = points[segment];
			Vector3 p2 = points[segment + 1];
			Vector3 p3 = points[Mathf.Min( segment + 2, points.Length - 1 )];
			float t2 = t * t, t3 = t2 * t;
			return 0.5f * ( 2f * p1 + ( p2 - p0 ) * t + ( 2f * p0 - 5f * p1 + 4f * p2 - p3 ) * t2 + ( 3f * p1 - p0 - 3f * p2 + p3 ) * t3 );
		}
	}
}
