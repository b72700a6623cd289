// Part of the HOTween stand-in (HOTween tweening library): reads and writes a target's field or property found by name.
using System;
using System.Reflection;

namespace Holoville.HOTween.Core
{
	internal class PropertyAccessor
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		readonly object target;
		readonly PropertyInfo property;
		readonly FieldInfo fieldInfo;

		internal Type valueType
		{
			get { return property != null ? property.PropertyType : fieldInfo.FieldType; }
		}

		internal PropertyAccessor( object target, string name )
		{
			this.target = target;
			for( Type t = target.GetType(); t != null && property == null && fieldInfo == null; t = t.BaseType )
			{
				property = t.GetProperty( name, Flags | BindingFlags.DeclaredOnly );
				if( property != null && ( !property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0 ) )
					property = null;
				if( property == null )
					fieldInfo = t.GetField( name, Flags | BindingFlags.DeclaredOnly );
			}
			if( property == null && fieldInfo == null )
				throw new ArgumentException( "HOTween: " + target.GetType().Name + " has no readable and writable field or property named '" + name + "'" );
		}

		internal object Get()
		{
			return property != null ? property.GetValue( target, null ) : fieldInfo.GetValue( target );
		}

		internal void Set( object value )
		{
			if( property != null )
				property.SetValue( target, value, null );
			else
				fieldInfo.SetValue( target, value );
		}
	}
}
