// Stand-in for UnityEngine.Animation (Unity engine API): the legacy animation player; nothing plays and nothing reads its state.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public bool Play()
		{
			return true;
		}

		public void Rewind()
		{
		}

		public void Stop()
		{
		}
	}
}
