// Stand-in for HOTween's Holoville.HOTween.Plugins.PlugVector3X (HOTween tweening library): tweens only the x of a Vector3 property.
using Holoville.HOTween.Plugins.Core;

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3X : PlugVector3Axis
	{
		public PlugVector3X( float p_endVal ) : base( 0, p_endVal )
		{
		}
	}
}
