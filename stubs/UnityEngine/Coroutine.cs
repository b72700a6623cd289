// Stand-in for UnityEngine.Coroutine (Unity engine API): a running coroutine, which another coroutine can wait on.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
		internal readonly string methodName;
		internal object waitingOn;
		internal float resumeTime;
		internal int resumeFrame;
		internal bool done;

		internal Coroutine( MonoBehaviour owner, IEnumerator routine )
		{
			this.owner = owner;
			routines.Push( routine );
			string typeName = routine.GetType().Name;
			int start = typeName.IndexOf( '<' ), end = typeName.IndexOf( '>' );
			methodName = start >= 0 && end > start ? typeName.Substring( start + 1, end - start - 1 ) : typeName;
		}

		internal bool Runs( IEnumerator routine )
		{
			return routines.Contains( routine );
		}
	}
}
