// Stand-in for HOTween's Holoville.HOTween.Plugins.PlugVector3Y (HOTween tweening library): tweens only the y of a Vector3 property.
using Holoville.HOTween.Plugins.Core;

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3Y : PlugVector3Axis
	{
		public PlugVector3Y( float p_endVal ) : base( 1, p_endVal )
		{
		}
	}
}
