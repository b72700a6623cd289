// Stand-in for UnityEngine.GameObject (Unity engine API): a node of the scene holding its components and active state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A scene node owning its component list, whose first entry is its own Transform; one built in
	/// the scene registers with the engine, and SetActive and AddComponent drive the engine's
	/// Awake, OnEnable and OnDisable calls, while lookups skip components marked destroyed.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		internal bool keepOnLoad;
		bool active = true;
		readonly Transform ownTransform;

		/// <summary>
		/// Any int is kept here, where Unity rejects a layer outside 0 to 31.
		/// </summary>
		public int layer;
		public bool isStatic;
		public string tag = "Untagged";

		public GameObject() : this( "New Game Object" )
		{
		}

		public GameObject( string name ) : this( name, true )
		{
		}

		public GameObject( string name, params Type[] components ) : this( name, true )
		{
			foreach( Type type in components )
				AddComponent( type );
		}

		internal GameObject( string name, bool inScene )
		{
			this.name = name;
			this.inScene = inScene;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add( ownTransform );
			if( inScene )
				Engine.Register( this );
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = ownTransform.parent;
				return active && !destroyed && ( parent == null || parent.gameObject.activeInHierarchy );
			}
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public ParticleSystem particleSystem
		{
			get { return GetComponent<ParticleSystem>(); }
		}

		public bool CompareTag( string other )
		{
			return tag == other;
		}

		/// <summary>
		/// Activates or deactivates the object: components of a hierarchy that becomes active get Awake and OnEnable,
		/// those of one that becomes inactive get OnDisable and lose their coroutines.
		/// </summary>
		public void SetActive( bool value )
		{
			// A destroyed object returns silently here, where Unity throws a
			// MissingReferenceException.
			if( active == value || destroyed )
				return;
			bool wasActive = activeInHierarchy;
			active = value;
			bool isActive = activeInHierarchy;
			if( !wasActive && isActive )
				Engine.Activate( this );
			else if( wasActive && !isActive )
				Engine.Deactivate( this );
		}

		internal void SetActiveSilently( bool value )
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent( typeof( T ) );
		}

		/// <summary>
		/// Adds the component, after the components its RequireComponent attributes name that the object lacks.
		/// </summary>
		public Component AddComponent( Type componentType )
		{
			// Only m_Type0 of each RequireComponent is added here; Unity also adds the attribute's
			// second and third types.
			foreach( RequireComponent required in componentType.GetCustomAttributes( typeof( RequireComponent ), true ) )
			{
				if( required.m_Type0 != null && GetComponent( required.m_Type0 ) == null )
					AddComponent( required.m_Type0 );
			}
			Component component = (Component)Activator.CreateInstance( componentType, true );
			component.owner = this;
			if( Serializer.deserializing > 0 )
				Serializer.InitializeDefaults( component );
			components.Add( component );
			Engine.ComponentAdded( component );
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent( typeof( T ) );
		}

		public Component GetComponent( Type type )
		{
			return components.FirstOrDefault( c => !c.destroyed && type.IsInstanceOfType( c ) );
		}

		public T[] GetComponents<T>()
		{
			return components.Where( c => !c.destroyed && c is T ).Cast<T>().ToArray();
		}

		public T GetComponentInChildren<T>( bool includeInactive = false )
		{
			return GetComponentsInChildren<T>( includeInactive ).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>( bool includeInactive = false )
		{
			return GetComponentsInChildren( typeof( T ), includeInactive ).Cast<T>().ToArray();
		}

		public Component[] GetComponentsInChildren( Type type, bool includeInactive = false )
		{
			List<Component> found = new List<Component>();
			CollectInChildren( type, includeInactive, found );
			return found.ToArray();
		}

		void CollectInChildren( Type type, bool includeInactive, List<Component> found )
		{
			if( !includeInactive && !activeInHierarchy )
				return;
			found.AddRange( components.Where( c => !c.destroyed && type.IsInstanceOfType( c ) ) );
			foreach( Transform child in ownTransform.children.ToArray() )
				child.gameObject.CollectInChildren( type, includeInactive, found );
		}

		public T GetComponentInParent<T>()
		{
			for( Transform t = ownTransform; t != null; t = t.parent )
			{
				T found = t.gameObject.GetComponent<T>();
				if( found != null && (object)found is Component c && c )
					return found;
			}
			return default( T );
		}

		public void SendMessage( string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver )
		{
			bool received = false;
			foreach( Component c in components.ToArray() )
			{
				if( c is MonoBehaviour mb && !c.destroyed )
					received |= Lifecycle.Call( mb, methodName, value );
			}
			if( !received && options == SendMessageOptions.RequireReceiver )
				Debug.LogError( "SendMessage " + methodName + " has no receiver!" );
		}

		/// <summary>
		/// Finds an active object in the scene by name, or by a path of names separated by '/'.
		/// </summary>
		public static GameObject Find( string name )
		{
			string[] path = name.TrimStart( '/' ).Split( '/' );
			foreach( GameObject go in Engine.SceneObjects() )
			{
				if( go.ownTransform.parent != null || go.name != path[0] || !go.activeInHierarchy )
					continue;
				if( path.Length == 1 )
					return go;
				Transform found = go.transform.Find( string.Join( "/", path.Skip( 1 ) ) );
				if( found != null && found.gameObject.activeInHierarchy )
					return found.gameObject;
			}
			if( path.Length == 1 )
				return Engine.SceneObjects().FirstOrDefault( go => go.name == name && go.activeInHierarchy );
			return null;
		}
	}
}
