/*
 * Starts a coroutine on this singleton, waits until it has finished, then calls the given action
 * if it is not null.
 */
using UnityEngine;
using System;
using System.Collections;
using BridaFen.Common.Singleton;

public class CoroutineHelper : Singleton<CoroutineHelper>
{
	public void ExecuteAfterCoroutine( IEnumerator coroutine, Action action )
	{
		StartCoroutine( ExecuteAfterCoroutineActual( coroutine, action ) );
	}
	
	private IEnumerator ExecuteAfterCoroutineActual( IEnumerator coroutine, Action action )
	{
		yield return StartCoroutine( coroutine );

		if ( action != null ) {
			action();
		}
	}
}
