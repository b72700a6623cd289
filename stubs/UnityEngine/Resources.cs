// Stand-in for UnityEngine.Resources (Unity engine API): no asset is packed, so a typed load hands a blank placeholder.
using System;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>
		/// An untyped load can't tell what to make: nothing is found.
		/// </summary>
		public static Object Load( string path )
		{
			return null;
		}

		public static T Load<T>( string path ) where T : Object
		{
			return (T)Load( path, typeof( T ) );
		}

		public static Object Load( string path, Type type )
		{
			Object blank = Placeholder.Make( type, path );
			if( blank != null )
				blank.name = System.IO.Path.GetFileName( path );
			return blank;
		}
	}
}
