// Stand-in for UnityEngine.MonoBehaviour (Unity engine API): a script component; its Awake, Start, Update... are found by name and driven by Engine.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awakeCalled;
		internal bool startCalled;
		internal bool enableCalled;

		public Coroutine StartCoroutine( IEnumerator routine )
		{
			return Engine.StartCoroutine( this, routine );
		}

		public Coroutine StartCoroutine( string methodName, object value = null )
		{
			IEnumerator routine = Lifecycle.Invoke( this, methodName, value ) as IEnumerator;
			return routine == null ? null : StartCoroutine( routine );
		}

		public void StopCoroutine( IEnumerator routine )
		{
			Engine.StopCoroutines( this, c => c.Runs( routine ) );
		}

		public void StopCoroutine( Coroutine routine )
		{
			Engine.StopCoroutines( this, c => c == routine );
		}

		public void StopCoroutine( string methodName )
		{
			Engine.StopCoroutines( this, c => c.methodName == methodName );
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines( this, c => true );
		}
	}
}
