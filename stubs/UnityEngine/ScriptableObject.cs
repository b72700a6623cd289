// Stand-in for UnityEngine.ScriptableObject (Unity engine API): a data asset.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance( typeof( T ) );
		}

		public static ScriptableObject CreateInstance( Type type )
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance( type, true );
			Serializer.InitializeDefaults( so );
			return so;
		}
	}
}
