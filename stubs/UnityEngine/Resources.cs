// Stand-in for UnityEngine.Resources (Unity engine API): the assets a host packs (Engine.RegisterAsset) are found by
// their path; any other typed load hands a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> packed = new Dictionary<string, Object>();

		internal static void Pack( string path, Object asset )
		{
			packed[path] = asset;
		}

		internal static void Clear()
		{
			packed.Clear();
		}

		/// <summary>
		/// An untyped load finds only a packed asset, or one the host makes: it can't tell what else to make.
		/// </summary>
		public static Object Load( string path )
		{
			Object asset;
			return packed.TryGetValue( path, out asset ) ? asset : Engine.MakeAsset( path, typeof( Object ) );
		}

		public static T Load<T>( string path ) where T : Object
		{
			return (T)Load( path, typeof( T ) );
		}

		public static Object Load( string path, Type type )
		{
			Object asset;
			if( packed.TryGetValue( path, out asset ) || ( asset = Engine.MakeAsset( path, type ) ) != null )
			{
				GameObject prefab = asset as GameObject;
				if( prefab != null && typeof( Component ).IsAssignableFrom( type ) )
					return prefab.GetComponent( type );
				return type.IsInstanceOfType( asset ) ? asset : null;
			}
			Object blank = Placeholder.Make( type, path );
			if( blank != null )
				blank.name = System.IO.Path.GetFileName( path );
			return blank;
		}
	}
}
