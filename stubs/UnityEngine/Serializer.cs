// Part of the stand-in engine (not a Unity API): what Unity's serializer does for a script's fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	internal static class Serializer
	{
		const int MaxFillDepth = 3;

		/// <summary>
		/// Above 0 while components come from stored data (a scene being built, a prefab): only those get the
		/// serializer's defaults. A component a script adds at run time keeps its field initialisers, as in a Unity player.
		/// </summary>
		internal static int deserializing;

		internal static IEnumerable<FieldInfo> SerializedFields( Type type )
		{
			for( Type t = type; t != null && t != typeof( MonoBehaviour ) && t != typeof( object ); t = t.BaseType )
			{
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if( f.IsInitOnly || f.IsDefined( typeof( NonSerializedAttribute ), false ) || typeof( Delegate ).IsAssignableFrom( f.FieldType ) )
						continue;
					if( f.IsPublic || f.IsDefined( typeof( SerializeField ), false ) )
						yield return f;
				}
			}
		}

		static bool IsSerializableClass( Type type )
		{
			return type.IsClass && !type.IsAbstract && type.IsSerializable && !typeof( Object ).IsAssignableFrom( type )
				&& type.GetConstructor( Type.EmptyTypes ) != null && !typeof( IDictionary ).IsAssignableFrom( type );
		}

		static bool IsSerializableStruct( Type type )
		{
			return type.IsValueType && type.IsSerializable && !type.IsPrimitive && !type.IsEnum && type.Namespace != typeof( Serializer ).Namespace
				&& type.Assembly != typeof( object ).Assembly;
		}

		/// <summary>
		/// As Unity's serializer leaves them: null arrays, lists and strings are empty, serializable classes are made, and
		/// serializable classes and structs get the same inside.
		/// </summary>
		internal static void InitializeDefaults( object target, int depth = 0 )
		{
			foreach( FieldInfo f in SerializedFields( target.GetType() ) )
			{
				Type type = f.FieldType;
				if( depth < 5 && IsSerializableStruct( type ) )
				{
					object value = f.GetValue( target );
					InitializeDefaults( value, depth + 1 );
					f.SetValue( target, value );
					continue;
				}
				if( f.GetValue( target ) != null )
					continue;
				if( type == typeof( string ) )
					f.SetValue( target, "" );
				else if( type.IsArray && type.GetArrayRank() == 1 )
					f.SetValue( target, Array.CreateInstance( type.GetElementType(), 0 ) );
				else if( type.IsGenericType && type.GetGenericTypeDefinition() == typeof( List<> ) )
					f.SetValue( target, Activator.CreateInstance( type ) );
				else if( depth < 5 && IsSerializableClass( type ) && type != target.GetType() )
				{
					object value = Activator.CreateInstance( type );
					InitializeDefaults( value, depth + 1 );
					f.SetValue( target, value );
				}
			}
		}

		/// <summary>
		/// Fills a new scene's null references of the game's scripts to objects and components with blank objects, as the
		/// scene would have wired them. The libraries' own components keep theirs: there an empty reference means "this object".
		/// </summary>
		internal static void FillSceneReferences( GameObject root )
		{
			foreach( Component c in root.GetComponentsInChildren<Component>( true ) )
			{
				if( IsGameScript( c ) )
					FillReferences( c, 0 );
			}
		}

		static bool IsGameScript( Component c )
		{
			return c is MonoBehaviour && c.GetType().Assembly != typeof( Serializer ).Assembly;
		}

		static void FillReferences( Component component, int depth )
		{
			FillReferences( component, component.GetType(), component.transform, depth );
		}

		/// <summary>
		/// Fills the references of a script, or of a serializable struct or class it holds, alone or in an array (which Unity stores inline).
		/// </summary>
		static void FillReferences( object target, Type targetType, Transform parent, int depth )
		{
			foreach( FieldInfo f in SerializedFields( targetType ) )
			{
				Type type = f.FieldType;
				if( (Object)( f.GetValue( target ) as Object ) != null || Engine.IsLeftEmpty( f ) )
					continue;
				GameObject blank;
				bool component = typeof( Component ).IsAssignableFrom( type ) && !type.IsAbstract && !type.ContainsGenericParameters
					&& type != typeof( Component ) && type != typeof( Behaviour ) && type != typeof( MonoBehaviour ) && type != targetType;
				if( ( component || type == typeof( GameObject ) ) && IsPrefabField( f ) )
				{
					// A prefab reference points to an asset outside the scene, which runs nothing until instantiated.
					f.SetValue( target, Placeholder.Make( type, f.Name ) );
				}
				else if( type == typeof( GameObject ) || type == typeof( Transform ) )
				{
					blank = new GameObject( f.Name );
					blank.transform.SetParent( parent, false );
					f.SetValue( target, type == typeof( GameObject ) ? (object)blank : blank.transform );
				}
				else if( component )
				{
					blank = new GameObject( f.Name );
					blank.transform.SetParent( parent, false );
					Component added = blank.AddComponent( type );
					f.SetValue( target, added );
					if( depth < MaxFillDepth && IsGameScript( added ) )
						FillReferences( added, depth + 1 );
				}
				else if( depth < MaxFillDepth && IsInlineData( type ) )
				{
					object value = f.GetValue( target ) ?? Activator.CreateInstance( type );
					FillReferences( value, type, parent, depth + 1 );
					f.SetValue( target, value );
				}
				else if( depth < MaxFillDepth && type.IsArray && IsInlineData( type.GetElementType() ) && f.GetValue( target ) != null )
				{
					// An array of them, each element stored inline as well.
					Array items = (Array)f.GetValue( target );
					for( int i = 0; i < items.Length; i++ )
					{
						object value = items.GetValue( i ) ?? Activator.CreateInstance( type.GetElementType() );
						FillReferences( value, type.GetElementType(), parent, depth + 1 );
						items.SetValue( value, i );
					}
				}
			}
		}

		/// <summary>
		/// A field named for a prefab ("buttonPrefab", "exitPrefabDarkSide"; not "mapPrefabProxy", a scene object).
		/// </summary>
		static bool IsPrefabField( FieldInfo f )
		{
			return Regex.IsMatch( f.Name, "prefab(DarkSide|LightSide)?$", RegexOptions.IgnoreCase );
		}

		/// <summary>
		/// A serializable struct or class of the game's that Unity stores inside the script holding it.
		/// </summary>
		static bool IsInlineData( Type type )
		{
			return type.IsSerializable && !type.IsPrimitive && !type.IsEnum && type != typeof( string ) && !type.IsArray
				&& !type.IsGenericType && !typeof( Object ).IsAssignableFrom( type ) && type.Assembly != typeof( Serializer ).Assembly
				&& ( type.IsValueType || type.GetConstructor( Type.EmptyTypes ) != null );
		}
	}
}
