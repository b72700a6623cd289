// Stand-in for UnityEngine.Transform (Unity engine API): the hierarchy and the local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		/// <summary>
		/// Unity exposes localPosition, localRotation and localScale as properties; here they are
		/// plain fields.
		/// </summary>
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent( value, true ); }
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild( int index )
		{
			// An index out of range throws List's ArgumentOutOfRangeException, where Unity throws
			// a UnityException.
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		/// <summary>
		/// Moves the transform under another parent; with worldPositionStays it keeps its place, rotation and scale in the world.
		/// </summary>
		public void SetParent( Transform newParent, bool worldPositionStays = true )
		{
			if( ReferenceEquals( newParent, parentTransform ) )
				return;
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;

			parentTransform?.children.Remove( this );
			parentTransform = newParent;
			newParent?.children.Add( this );

			if( worldPositionStays )
			{
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3( Divide( worldScale.x, parentScale.x ), Divide( worldScale.y, parentScale.y ), Divide( worldScale.z, parentScale.z ) );
			}

			bool isActive = gameObject.activeInHierarchy;
			if( !wasActive && isActive )
				Engine.Activate( gameObject );
			else if( wasActive && !isActive )
				Engine.Deactivate( gameObject );
		}

		static float Divide( float a, float b )
		{
			return b == 0f ? a : a / b;
		}

		internal void AttachSilently( Transform newParent )
		{
			parentTransform = newParent;
			newParent.children.Add( this );
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint( localPosition ); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint( value ); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse( parentTransform.rotation ) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler( value ); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler( value ); }
		}

		public Vector3 lossyScale
		{
			// Multiplies the scales axis by axis and ignores the parent's rotation, so under a
			// rotated, non-uniformly scaled parent it differs from Unity's approximated
			// lossyScale.
			get { return parentTransform == null ? localScale : Vector3.Scale( parentTransform.lossyScale, localScale ); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 TransformPoint( Vector3 point )
		{
			Vector3 p = localRotation * Vector3.Scale( localScale, point ) + localPosition;
			return parentTransform == null ? p : parentTransform.TransformPoint( p );
		}

		public Vector3 InverseTransformPoint( Vector3 point )
		{
			Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint( point );
			p = Quaternion.Inverse( localRotation ) * ( p - localPosition );
			return new Vector3( Divide( p.x, localScale.x ), Divide( p.y, localScale.y ), Divide( p.z, localScale.z ) );
		}

		public Vector3 TransformDirection( Vector3 direction )
		{
			return rotation * direction;
		}

		public void LookAt( Vector3 worldPosition )
		{
			LookAt( worldPosition, Vector3.up );
		}

		public void LookAt( Vector3 worldPosition, Vector3 worldUp )
		{
			Vector3 direction = worldPosition - position;
			if( direction != Vector3.zero )
				rotation = Quaternion.LookRotation( direction, worldUp );
		}

		/// <summary>
		/// Finds a child by name, or a descendant by a path of names separated by '/'.
		/// </summary>
		public Transform Find( string path )
		{
			Transform current = this;
			foreach( string part in path.Split( '/' ) )
			{
				Transform next = null;
				foreach( Transform child in current.children )
				{
					if( child.name == part )
					{
						next = child;
						break;
					}
				}
				if( next == null )
					return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild( string path )
		{
			return Find( path );
		}
	}
}
