// Stand-in for the TexturePacker animation plug-in's TexturePackerAnimation: plays the frames of a TexturePacker sheet and
// calls back at the end. No sheet is set, so an animation has no frames: it ends at the next frame.
using System;
using UnityEngine;

public class TexturePackerAnimation : MonoBehaviour
{
	Action onComplete;

	public bool isPlaying { get; private set; }

	/// <summary>
	/// Plays the animation whose frames start with that name (null: the default one); onComplete is called when it has
	/// shown its last frame, at once with no frames.
	/// </summary>
	public void Play( string animation, Action onComplete )
	{
		this.onComplete = onComplete;
		isPlaying = true;
	}

	void Update()
	{
		if( !isPlaying )
			return;
		isPlaying = false;
		Action done = onComplete;
		onComplete = null;
		if( done != null )
			done();
	}
}
