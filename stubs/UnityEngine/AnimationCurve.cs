// Stand-in for UnityEngine.AnimationCurve (Unity engine API): a curve through its keys, evaluated piecewise linearly.
namespace UnityEngine
{
	[System.Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve() : this( new Keyframe[0] )
		{
		}

		public AnimationCurve( params Keyframe[] keys )
		{
			this.keys = keys ?? new Keyframe[0];
		}

		public static AnimationCurve Linear( float timeStart, float valueStart, float timeEnd, float valueEnd )
		{
			return new AnimationCurve( new Keyframe( timeStart, valueStart ), new Keyframe( timeEnd, valueEnd ) );
		}

		public float Evaluate( float time )
		{
			if( keys.Length == 0 )
				return 0f;
			if( time <= keys[0].time )
				return keys[0].value;
			for( int i = 1; i < keys.Length; i++ )
			{
				if( time <= keys[i].time )
				{
					Keyframe a = keys[i - 1], b = keys[i];
					// Unity draws a Hermite curve between keys, shaped by each key's in and out
					// tangents; this stub ignores tangents.
					return Mathf.Lerp( a.value, b.value, Mathf.InverseLerp( a.time, b.time, time ) );
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
