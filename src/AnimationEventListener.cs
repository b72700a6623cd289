using System;
using UnityEngine;

/// <summary>
/// Sits on the Animator's object and receives the clip's "execute" animation event (Unity calls it
/// by name), handing it to whoever set cb for the animation now playing.
/// </summary>
public class AnimationEventListener : MonoBehaviour
{
	public Action cb;

	public void execute()
	{
		if (cb != null)
		{
			cb();
		}
	}
}
