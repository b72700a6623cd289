// Stand-in for the TexturePacker animation plug-in's TexturePackerAnimation: plays the frames of a TexturePacker sheet one
// after another at a frame rate, tells the object's TexturePackerFrameEvents of each frame shown, and calls back at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TexturePackerAnimation : MonoBehaviour
{
	/// <summary>
	/// The TexturePacker JSON data of the sprite sheet.
	/// </summary>
	public TextAsset sheet;

	/// <summary>
	/// The frame name prefix of the animation played when Play names none (empty: every frame of the sheet).
	/// </summary>
	public string defaultAnimation = "";

	public float framesPerSecond = 30f;

	public bool loop;

	List<string> frames = new List<string>();
	string animationName;
	Action onComplete;
	float time;

	public bool isPlaying { get; private set; }

	/// <summary>
	/// The index of the frame shown in the playing animation.
	/// </summary>
	public int currentFrameIndex { get; private set; }

	/// <summary>
	/// The name of the frame shown (null before the first Play).
	/// </summary>
	public string currentFrame { get; private set; }

	/// <summary>
	/// Plays the animation whose frames start with that name (null: the default one) from its first frame; onComplete is
	/// called when a non-looping animation has shown its last frame.
	/// </summary>
	public void Play( string animation, Action onComplete )
	{
		animationName = string.IsNullOrEmpty( animation ) ? defaultAnimation ?? "" : animation;
		this.onComplete = onComplete;
		frames = new List<string>();
		if( sheet != null )
		{
			foreach( string frame in TexturePackerParserAdaptor.GetFrameNames( sheet ) )
			{
				if( frame.StartsWith( animationName, StringComparison.Ordinal ) )
					frames.Add( frame );
			}
		}
		time = 0f;
		isPlaying = true;
		ShowFrame( 0 );
	}

	void Update()
	{
		if( !isPlaying )
			return;
		time += Time.deltaTime;
		int frame = framesPerSecond <= 0f ? 0 : (int)( time * framesPerSecond );
		if( frame >= frames.Count )
		{
			if( loop && frames.Count > 0 )
			{
				time -= frames.Count / framesPerSecond;
				frame %= frames.Count;
			}
			else
			{
				isPlaying = false;
				Action done = onComplete;
				onComplete = null;
				if( done != null )
					done();
				return;
			}
		}
		if( frame != currentFrameIndex )
			ShowFrame( frame );
	}

	void ShowFrame( int index )
	{
		currentFrameIndex = index;
		currentFrame = index < frames.Count ? frames[index] : null;
		foreach( TexturePackerFrameEvent frameEvent in GetComponents<TexturePackerFrameEvent>() )
			frameEvent.OnFrameShown( animationName, index );
	}
}
