/*
 * Forwards each OnAnimationEvent call to the assignable callback cb, passing it the Animator
 * cached in Awake.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Animator))]
public class MiniGameEndingAnimationEvent : MonoBehaviour {
	public Action<Animator> cb;
	
	Animator animator;
	
	void Awake () {
		animator = GetComponent<Animator>();
	}
	
	public void OnAnimationEvent() {
		// If no callback is assigned, the call does nothing.
		if (cb != null)
			cb.Invoke(animator);
	}
}
