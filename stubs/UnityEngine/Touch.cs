// Stand-in for UnityEngine.Touch (Unity engine API): one finger on the screen.
namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; }
	}
}
