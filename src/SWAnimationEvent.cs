using System;

/// <summary>
/// A moment inside an animation (the shot leaving, the blow landing) and what to do when the
/// animation reaches it.
/// </summary>
public class SWAnimationEvent
{
	public string eventName;
	public Action cb;
}
