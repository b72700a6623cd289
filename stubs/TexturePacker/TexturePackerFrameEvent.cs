// Stand-in for the TexturePacker animation plug-in's TexturePackerFrameEvent: while enabled, sends a message to its object's
// scripts when the object's TexturePackerAnimation shows a given frame of an animation.
using UnityEngine;

public class TexturePackerFrameEvent : MonoBehaviour
{
	/// <summary>
	/// The animation (frame name prefix) the event belongs to; empty: any.
	/// </summary>
	public string animationName = "";

	/// <summary>
	/// The frame, counted from 0 in the animation.
	/// </summary>
	public int frame;

	/// <summary>
	/// The method called on the object's scripts.
	/// </summary>
	public string message;

	internal void OnFrameShown( string animation, int index )
	{
		if( !isActiveAndEnabled || index != frame || string.IsNullOrEmpty( message ) )
			return;
		if( !string.IsNullOrEmpty( animationName ) && animationName != animation )
			return;
		SendMessage( message, null, SendMessageOptions.DontRequireReceiver );
	}
}
