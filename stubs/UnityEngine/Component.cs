// Stand-in for UnityEngine.Component (Unity engine API): a part of a GameObject.

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner?.transform; }
		}

		public override string name
		{
			get { return owner != null ? owner.name : base.name; }
			set
			{
				if( owner != null )
					owner.name = value;
				else
					base.name = value;
			}
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public bool CompareTag( string other )
		{
			return owner.CompareTag( other );
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return owner.GetComponents<T>();
		}

		public T GetComponentInChildren<T>( bool includeInactive = false )
		{
			return owner.GetComponentInChildren<T>( includeInactive );
		}

		public T[] GetComponentsInChildren<T>( bool includeInactive = false )
		{
			return owner.GetComponentsInChildren<T>( includeInactive );
		}

		public T GetComponentInParent<T>()
		{
			return owner.GetComponentInParent<T>();
		}

		public void SendMessage( string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver )
		{
			owner.SendMessage( methodName, value, options );
		}
	}
}
