// Part of the stand-in engine (not a Unity API): Object.Instantiate's copy of an object, its children, components and their field values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly MethodInfo memberwiseClone = typeof( object ).GetMethod( "MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic );

		internal static Object Clone( Object original, Transform parent, bool worldPositionStays )
		{
			GameObject source = original as GameObject ?? ( original as Component )?.gameObject;
			if( source == null )
				return (Object)memberwiseClone.Invoke( original, null );

			Dictionary<Object, Object> map = new Dictionary<Object, Object>( ReferenceComparer.Instance );
			GameObject copy = CopyObjects( source, map );
			copy.name = source.name + "(Clone)";
			foreach( KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>( map ) )
			{
				if( pair.Key is Component && !( pair.Key is Transform ) )
					CopyFields( pair.Key, pair.Value, map );
			}

			bool active = copy.activeSelf;
			copy.SetActiveSilently( false );
			Engine.Adopt( copy );
			if( parent != null )
				copy.transform.SetParent( parent, worldPositionStays );
			copy.SetActive( active );
			return map[original];
		}

		static GameObject CopyObjects( GameObject source, Dictionary<Object, Object> map )
		{
			GameObject copy = new GameObject( source.name, false );
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.SetActiveSilently( source.activeSelf );
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach( Component c in source.components )
			{
				if( c is Transform || c.destroyed )
					continue;
				Component cc = (Component)Activator.CreateInstance( c.GetType(), true );
				cc.owner = copy;
				if( c is Behaviour b )
					( (Behaviour)cc ).SetEnabledSilently( b.enabled );
				copy.components.Add( cc );
				map[c] = cc;
			}
			foreach( Transform child in source.transform.children )
			{
				GameObject childCopy = CopyObjects( child.gameObject, map );
				childCopy.transform.AttachSilently( copy.transform );
			}
			return copy;
		}

		static void CopyFields( Object source, Object target, Dictionary<Object, Object> map )
		{
			foreach( FieldInfo f in Serializer.SerializedFields( source.GetType() ) )
				f.SetValue( target, CopyValue( f.GetValue( source ), map, 0 ) );
		}

		static object CopyValue( object value, Dictionary<Object, Object> map, int depth )
		{
			if( value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum )
				return value;
			Object obj = value as Object;
			if( obj != null )
			{
				Object mapped;
				return map.TryGetValue( obj, out mapped ) ? mapped : obj;
			}
			if( value is Array array )
			{
				Array copy = (Array)array.Clone();
				for( int i = 0; i < copy.Length; i++ )
					copy.SetValue( CopyValue( array.GetValue( i ), map, depth ), i );
				return copy;
			}
			if( value is IList list && value.GetType().IsGenericType )
			{
				IList copy = (IList)Activator.CreateInstance( value.GetType() );
				foreach( object item in list )
					copy.Add( CopyValue( item, map, depth ) );
				return copy;
			}
			// A serializable class or struct: a copy whose references to the original's objects point to the copy's.
			if( depth < 5 && value.GetType().IsSerializable && !( value is Delegate ) && !( value is IDictionary ) )
			{
				// Nesting depth 5 is the limit here; Unity's serializer allows 10.
				object copy = memberwiseClone.Invoke( value, null );
				foreach( FieldInfo f in Serializer.SerializedFields( value.GetType() ) )
					f.SetValue( copy, CopyValue( f.GetValue( value ), map, depth + 1 ) );
				return copy;
			}
			return value;
		}

		sealed class ReferenceComparer : IEqualityComparer<Object>
		{
			internal static readonly ReferenceComparer Instance = new ReferenceComparer();

			public bool Equals( Object a, Object b )
			{
				return ReferenceEquals( a, b );
			}

			public int GetHashCode( Object o )
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode( o );
			}
		}
	}
}
