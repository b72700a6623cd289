// Stand-in for UnityEngine.Camera (Unity engine API): an orthographic view mapping screen points to the world and back; nothing is drawn.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public Color backgroundColor = Color.black;
		public int cullingMask = -1;
		public Rect rect = new Rect( 0f, 0f, 1f, 1f );

		/// <summary>
		/// The enabled camera tagged MainCamera, else the first enabled one.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach( Camera c in FindObjectsOfType<Camera>() )
				{
					if( !c.enabled )
						continue;
					if( c.CompareTag( "MainCamera" ) )
						return c;
					if( first == null )
						first = c;
				}
				// Unity's Camera.main gives null when no enabled camera is tagged MainCamera; the
				// fallback to the first enabled camera is this stub's own.
				return first;
			}
		}

		public int pixelWidth
		{
			get { return Mathf.RoundToInt( Screen.width * rect.width ); }
		}

		public int pixelHeight
		{
			get { return Mathf.RoundToInt( Screen.height * rect.height ); }
		}

		float aspectOverride = -1f;

		/// <summary>
		/// The screen's width over height, unless set.
		/// </summary>
		public float aspect
		{
			get { return aspectOverride > 0f ? aspectOverride : ( pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight ); }
			set { aspectOverride = value; }
		}

		public Vector3 ViewportToWorldPoint( Vector3 viewport )
		{
			// Every camera in this stub is orthographic. Unity cameras can also be perspective,
			// where the visible area widens with viewport.z.
			Vector3 local = new Vector3( ( viewport.x - 0.5f ) * 2f * orthographicSize * aspect, ( viewport.y - 0.5f ) * 2f * orthographicSize, viewport.z );
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint( Vector3 world )
		{
			Vector3 local = Quaternion.Inverse( transform.rotation ) * ( world - transform.position );
			return new Vector3( local.x / ( 2f * orthographicSize * aspect ) + 0.5f, local.y / ( 2f * orthographicSize ) + 0.5f, local.z );
		}

		public Vector3 ScreenToWorldPoint( Vector3 screen )
		{
			return ViewportToWorldPoint( ScreenToViewportPoint( screen ) );
		}

		public Vector3 WorldToScreenPoint( Vector3 world )
		{
			Vector3 viewport = WorldToViewportPoint( world );
			return new Vector3( ( viewport.x * rect.width + rect.x ) * Screen.width, ( viewport.y * rect.height + rect.y ) * Screen.height, viewport.z );
		}

		public Vector3 ScreenToViewportPoint( Vector3 screen )
		{
			return new Vector3( ( screen.x / Screen.width - rect.x ) / rect.width, ( screen.y / Screen.height - rect.y ) / rect.height, screen.z );
		}

		public Ray ScreenPointToRay( Vector3 screen )
		{
			return new Ray( ScreenToWorldPoint( new Vector3( screen.x, screen.y, nearClipPlane ) ), transform.forward );
		}
	}
}
