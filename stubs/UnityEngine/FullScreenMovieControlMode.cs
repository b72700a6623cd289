// Stand-in for UnityEngine.FullScreenMovieControlMode (Unity engine API).
namespace UnityEngine
{
	public enum FullScreenMovieControlMode
	{
		CancelOnInput,
		Hidden
	}
}
