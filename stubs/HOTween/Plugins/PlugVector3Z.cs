// Stand-in for HOTween's Holoville.HOTween.Plugins.PlugVector3Z (HOTween tweening library): tweens only the z of a Vector3 property.
using Holoville.HOTween.Plugins.Core;

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Z : PlugVector3Axis
	{
		public PlugVector3Z( float p_endVal ) : base( 2, p_endVal )
		{
		}
	}
}
