// Stand-in for HOTween's Holoville.HOTween.Plugins.Core.ABSTweenPlugin (HOTween tweening library): the base of the plugins that
// say how one property moves from its start value to its end value.
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Plugins.Core
{
	public abstract class ABSTweenPlugin
	{
		/// <summary>
		/// The plugin's own ease, which replaces the tween's when set.
		/// </summary>
		internal EaseType? easeType;

		/// <summary>
		/// When true, the end value is an offset from the start value.
		/// </summary>
		internal bool isRelative;

		internal PropertyAccessor accessor;

		protected ABSTweenPlugin()
		{
		}

		protected ABSTweenPlugin( EaseType easeType, bool isRelative )
		{
			this.easeType = easeType;
			this.isRelative = isRelative;
		}

		/// <summary>
		/// Binds the plugin to the tween's target and the property named in TweenParms.Prop.
		/// </summary>
		internal virtual void Bind( object target, string propertyName )
		{
			accessor = new PropertyAccessor( target, propertyName );
		}

		/// <summary>
		/// Takes the start value from the property as it is when the tween starts (after its delay).
		/// </summary>
		internal abstract void Begin();

		/// <summary>
		/// Puts the property at the eased fraction (0 start, 1 end; Back and Elastic eases go beyond).
		/// </summary>
		internal abstract void Apply( float eased );

		/// <summary>
		/// For a From tween: swaps the end value for the current one and puts the property at the given value at once.
		/// </summary>
		internal abstract void SwapForFrom();
	}
}
