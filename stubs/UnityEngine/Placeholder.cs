// Part of the stand-in engine (not a Unity API): the blank asset that stands for missing art, a missing prefab or sound.
using System;

namespace UnityEngine
{
	public static class Placeholder
	{
		/// <summary>
		/// A blank asset of the type: a prefab outside the scene (with the component asked for), an empty texture, a silent clip, ...
		/// </summary>
		public static Object Make( Type type, string name )
		{
			if( type == typeof( GameObject ) || type == typeof( Object ) )
				return new GameObject( name, false );
			if( typeof( Component ).IsAssignableFrom( type ) && !type.IsAbstract )
			{
				GameObject prefab = new GameObject( name, false );
				if( type == typeof( Transform ) )
					return prefab.transform;
				Serializer.deserializing++;
				try
				{
					return prefab.AddComponent( type );
				}
				finally
				{
					Serializer.deserializing--;
				}
			}
			if( typeof( ScriptableObject ).IsAssignableFrom( type ) && !type.IsAbstract )
				return ScriptableObject.CreateInstance( type );
			if( type == typeof( Texture ) || type == typeof( Texture2D ) )
				return new Texture2D( 2, 2 );
			if( type == typeof( Material ) )
				return new Material( (Shader)null );
			if( type == typeof( Sprite ) )
				return Sprite.Create( new Texture2D( 2, 2 ), new Rect( 0f, 0f, 2f, 2f ), Vector2.zero );
			if( type == typeof( AudioClip ) || type == typeof( AnimationClip ) || type == typeof( TextAsset ) || type == typeof( Mesh ) || type == typeof( Shader ) )
				return (Object)Activator.CreateInstance( type, true );
			return null;
		}
	}
}
