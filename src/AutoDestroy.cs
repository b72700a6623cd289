/*
 * Destroys its GameObject after timeForSelfDestructSeconds, timed through MiniGameRealTime's Wait
 * coroutine. It raises onDestroyEvent whenever the object is destroyed, by this timer or
 * otherwise.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;

public class AutoDestroy : MonoBehaviour 
{
	public float timeForSelfDestructSeconds = 1f;

	public IEnumerator Start()
	{
		yield return StartCoroutine( MiniGameRealTime.instance.Wait( timeForSelfDestructSeconds ) );
		Destroy( this.gameObject );
	}

	public delegate void OndestroyEventHandler();
	public event OndestroyEventHandler onDestroyEvent;

	void OnDestroy()
	{
		if( onDestroyEvent != null )
			onDestroyEvent();
	}
}
