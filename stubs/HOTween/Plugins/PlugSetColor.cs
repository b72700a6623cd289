// Stand-in for HOTween's Holoville.HOTween.Plugins.PlugSetColor (HOTween tweening library): tweens a colour of a Material
// through Material.GetColor/SetColor, by shader property name ("_Color" unless Property names another).
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	public class PlugSetColor : ABSTweenPlugin
	{
		Color endValue;
		Color startValue;
		string colorName = "_Color";
		Material material;

		public PlugSetColor( Color p_endVal )
		{
			endValue = p_endVal;
		}

		/// <summary>
		/// Names the shader colour property to tween.
		/// </summary>
		public PlugSetColor Property( string p_colorName )
		{
			colorName = p_colorName;
			return this;
		}

		internal override void Bind( object target, string propertyName )
		{
			material = target as Material;
			if( material == null )
				throw new System.ArgumentException( "HOTween: PlugSetColor tweens a Material, not a " + target.GetType().Name );
		}

		internal override void Begin()
		{
			startValue = material.GetColor( colorName );
		}

		internal override void SwapForFrom()
		{
			Color from = endValue;
			endValue = material.GetColor( colorName );
			material.SetColor( colorName, from );
		}

		internal override void Apply( float eased )
		{
			material.SetColor( colorName, Color.LerpUnclamped( startValue, endValue, eased ) );
		}
	}
}
