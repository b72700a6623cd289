// Stand-in for UnityEngine.RuntimeAnimatorController (Unity engine API): an animator's state machine, reduced to the state
// that each bool parameter, set true, moves its animator to, and the state it goes back to once that state has played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		public readonly Dictionary<int, int> boolStates = new Dictionary<int, int>();
		public int defaultState;
	}
}
