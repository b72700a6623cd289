// Stand-in for UnityEngine.Collider2D (Unity engine API).
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public virtual bool OverlapPoint( Vector2 point )
		{
			return false;
		}
	}
}
