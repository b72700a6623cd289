// Part of the HOTween stand-in (HOTween tweening library): the plugin for a plain end value given to TweenParms.Prop
// (float, int, double, Vector2/3/4, Color, Quaternion, Rect), interpolated by the property's type.
using System;
using UnityEngine;

namespace Holoville.HOTween.Plugins.Core
{
	internal class PlugValue : ABSTweenPlugin
	{
		object endValue;
		object startValue;
		Type type;

		internal PlugValue( object endValue, bool isRelative )
		{
			this.endValue = endValue;
			this.isRelative = isRelative;
		}

		internal override void Bind( object target, string propertyName )
		{
			base.Bind( target, propertyName );
			type = accessor.valueType;
			endValue = ConvertTo( endValue, type );
		}

		internal override void Begin()
		{
			startValue = accessor.Get();
			if( isRelative )
			{
				endValue = Add( startValue, endValue );
				isRelative = false;
			}
		}

		internal override void SwapForFrom()
		{
			object from = endValue;
			endValue = accessor.Get();
			accessor.Set( from );
		}

		internal override void Apply( float eased )
		{
			accessor.Set( Interpolate( startValue, endValue, eased ) );
		}

		object Interpolate( object a, object b, float t )
		{
			if( type == typeof( float ) )
				return Mathf.LerpUnclamped( (float)a, (float)b, t );
			if( type == typeof( double ) )
				return (double)a + ( (double)b - (double)a ) * t;
			if( type == typeof( int ) )
				return (int)Math.Round( Mathf.LerpUnclamped( (int)a, (int)b, t ) );
			if( type == typeof( Vector2 ) )
				return Vector2.LerpUnclamped( (Vector2)a, (Vector2)b, t );
			if( type == typeof( Vector3 ) )
				return Vector3.LerpUnclamped( (Vector3)a, (Vector3)b, t );
			if( type == typeof( Vector4 ) )
				return Vector4.LerpUnclamped( (Vector4)a, (Vector4)b, t );
			if( type == typeof( Color ) )
				return Color.LerpUnclamped( (Color)a, (Color)b, t );
			if( type == typeof( Quaternion ) )
				return Quaternion.SlerpUnclamped( (Quaternion)a, (Quaternion)b, t );
			if( type == typeof( Rect ) )
			{
				Rect ra = (Rect)a, rb = (Rect)b;
				return new Rect( Mathf.LerpUnclamped( ra.x, rb.x, t ), Mathf.LerpUnclamped( ra.y, rb.y, t ),
					Mathf.LerpUnclamped( ra.width, rb.width, t ), Mathf.LerpUnclamped( ra.height, rb.height, t ) );
			}
			// Every other property type throws here, a string among them, unlike HOTween, whose
			// PlugString tweens text.
			throw new NotSupportedException( "HOTween: can't tween a property of type " + type.Name );
		}

		object Add( object a, object b )
		{
			if( type == typeof( float ) )
				return (float)a + (float)b;
			if( type == typeof( double ) )
				return (double)a + (double)b;
			if( type == typeof( int ) )
				return (int)a + (int)b;
			if( type == typeof( Vector2 ) )
				return (Vector2)a + (Vector2)b;
			if( type == typeof( Vector3 ) )
				return (Vector3)a + (Vector3)b;
			if( type == typeof( Vector4 ) )
				return (Vector4)a + (Vector4)b;
			if( type == typeof( Color ) )
				return (Color)a + (Color)b;
			if( type == typeof( Quaternion ) )
				return (Quaternion)a * (Quaternion)b;
			throw new NotSupportedException( "HOTween: can't tween a property of type " + type.Name + " relatively" );
		}

		/// <summary>
		/// Converts the given end value to the property's type: any number to a number, a vector to a vector of another size.
		/// </summary>
		static object ConvertTo( object value, Type type )
		{
			if( value == null || value.GetType() == type )
				return value;
			if( type == typeof( float ) || type == typeof( double ) || type == typeof( int ) )
				return Convert.ChangeType( value, type );
			if( type == typeof( Vector2 ) || type == typeof( Vector3 ) || type == typeof( Vector4 ) || type == typeof( Color ) )
			{
				Vector4 v;
				if( value is Vector2 )
					v = (Vector2)value;
				else if( value is Vector3 )
					v = (Vector3)value;
				else if( value is Vector4 )
					v = (Vector4)value;
				else if( value is Color )
					v = (Color)value;
				else
					throw new ArgumentException( "HOTween: " + value.GetType().Name + " can't be tweened as " + type.Name );
				if( type == typeof( Vector2 ) )
					return (Vector2)v;
				if( type == typeof( Vector3 ) )
					return (Vector3)v;
				if( type == typeof( Color ) )
					return (Color)v;
				return v;
			}
			if( type == typeof( Quaternion ) && value is Vector3 )
				return Quaternion.Euler( (Vector3)value );
			throw new ArgumentException( "HOTween: " + value.GetType().Name + " can't be tweened as " + type.Name );
		}
	}
}
