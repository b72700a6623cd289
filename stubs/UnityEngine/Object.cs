// Stand-in for UnityEngine.Object (Unity engine API): names, destruction with Unity's "destroyed equals null", cloning and lookup.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextInstanceId = 1;

		readonly int instanceId = nextInstanceId++;
		string objectName = "";

		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value ?? ""; }
		}

		public int GetInstanceID()
		{
			return instanceId;
		}

		public override string ToString()
		{
			// Only the short type name appears here, while Unity writes the full one, such as
			// UnityEngine.GameObject.
			return name + " (" + GetType().Name + ")";
		}

		public override bool Equals( object other )
		{
			return ReferenceEquals( other, null ) ? IsNull( this ) : ReferenceEquals( this, other );
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		static bool IsNull( Object o )
		{
			return ReferenceEquals( o, null ) || o.destroyed;
		}

		public static bool operator ==( Object a, Object b )
		{
			if( IsNull( a ) || IsNull( b ) )
				return IsNull( a ) && IsNull( b );
			return ReferenceEquals( a, b );
		}

		public static bool operator !=( Object a, Object b )
		{
			return !( a == b );
		}

		public static implicit operator bool( Object o )
		{
			return !IsNull( o );
		}

		/// <summary>
		/// Destroys the object at the end of the frame (or after t seconds).
		/// </summary>
		public static void Destroy( Object obj, float t = 0f )
		{
			if( !IsNull( obj ) )
				Engine.ScheduleDestroy( obj, t );
		}

		public static void DestroyObject( Object obj, float t = 0f )
		{
			Destroy( obj, t );
		}

		/// <summary>
		/// allowDestroyingAssets is ignored in this stub, whereas Unity refuses to destroy an asset
		/// unless it is true.
		/// </summary>
		public static void DestroyImmediate( Object obj, bool allowDestroyingAssets = false )
		{
			if( !IsNull( obj ) )
				Engine.DestroyNow( obj );
		}

		public static void DontDestroyOnLoad( Object target )
		{
			GameObject go = target as GameObject ?? ( target as Component )?.gameObject;
			// A child here marks its root to be kept, whereas Unity only warns when the object is
			// not a root.
			if( go != null )
				go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T Instantiate<T>( T original ) where T : Object
		{
			return (T)Instantiate( (Object)original );
		}

		public static T Instantiate<T>( T original, Vector3 position, Quaternion rotation ) where T : Object
		{
			return (T)Instantiate( (Object)original, position, rotation );
		}

		public static Object Instantiate( Object original )
		{
			return Instantiate( original, null, false );
		}

		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			Object clone = Instantiate( original, null, false );
			Transform t = ( clone as GameObject )?.transform ?? ( clone as Component )?.transform;
			if( t != null )
			{
				t.position = position;
				t.rotation = rotation;
			}
			return clone;
		}

		public static Object Instantiate( Object original, Transform parent, bool worldPositionStays = false )
		{
			if( IsNull( original ) )
				throw new ArgumentException( "The Object you want to instantiate is null." );
			return Cloner.Clone( original, parent, worldPositionStays );
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType( typeof( T ) );
		}

		public static Object FindObjectOfType( Type type )
		{
			return FindObjectsOfType( type ).FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return FindObjectsOfType( typeof( T ) ).Cast<T>().ToArray();
		}

		public static Object[] FindObjectsOfType( Type type )
		{
			List<Object> found = new List<Object>();
			foreach( GameObject go in Engine.SceneObjects() )
			{
				if( !go.activeInHierarchy )
					continue;
				if( type.IsInstanceOfType( go ) )
					found.Add( go );
				foreach( Component c in go.components )
				{
					if( type.IsInstanceOfType( c ) && !c.destroyed )
						found.Add( c );
				}
			}
			return found.ToArray();
		}
	}
}
