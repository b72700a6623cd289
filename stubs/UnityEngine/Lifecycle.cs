// Part of the stand-in engine (not a Unity API): finds a script's lifecycle and message methods by name, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

		static MethodInfo Find( Type type, string name )
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo method;
			if( cache.TryGetValue( key, out method ) )
				return method;
			for( Type t = type; t != null && t != typeof( MonoBehaviour ); t = t.BaseType )
			{
				method = t.GetMethods( Flags ).Where( m => m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters )
					.OrderBy( m => m.GetParameters().Length ).FirstOrDefault();
				if( method != null )
					break;
			}
			cache[key] = method;
			return method;
		}

		/// <summary>
		/// Calls the method if the script has it; an exception is logged, as Unity does. True if the method exists.
		/// </summary>
		internal static bool Call( MonoBehaviour mb, string name, object arg )
		{
			MethodInfo method = Find( mb.GetType(), name );
			if( method == null )
				return false;
			Run( mb, method, arg );
			return true;
		}

		internal static object Invoke( MonoBehaviour mb, string name, object arg )
		{
			MethodInfo method = Find( mb.GetType(), name );
			return method == null ? null : Run( mb, method, arg );
		}

		static object Run( MonoBehaviour mb, MethodInfo method, object arg )
		{
			try
			{
				return method.Invoke( mb, method.GetParameters().Length == 0 ? null : new[] { arg } );
			}
			catch( TargetInvocationException e )
			{
				Engine.Report( e.InnerException );
				return null;
			}
		}
	}
}
