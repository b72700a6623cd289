/*
 * Each time the object is enabled, waits autoDisableTime through MiniGameRealTime's Wait coroutine
 * and then deactivates the object.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;

public class AutoDisable : MonoBehaviour
{
	public float autoDisableTime = 1f;

	void OnEnable()
	{
		StartCoroutine( AutoDisableCoroutine() );
	}

	IEnumerator AutoDisableCoroutine()
	{
		yield return StartCoroutine( MiniGameRealTime.instance.Wait( autoDisableTime ) );
		this.gameObject.SetActive( false );
	}
}
