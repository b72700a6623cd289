using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a movie from StreamingAssets full screen; isMovieFinished turns true once it is over.
/// </summary>
public class PlayVideo : MonoBehaviour
{
	/// <summary>
	/// The movie's file, relative to StreamingAssets.
	/// </summary>
	public string movieFile;

	public bool isMovieFinished { get; private set; }

	/// <summary>
	/// A skippable movie ends at the player's first tap.
	/// </summary>
	public void Play(bool skippable)
	{
		isMovieFinished = false;
		StartCoroutine(PlayCoroutine(skippable));
	}

	private IEnumerator PlayCoroutine(bool skippable)
	{
		// The device's movie player holds the game until the movie ends; the game sees the end on
		// the next frame.
		Handheld.PlayFullScreenMovie(movieFile, Color.black, skippable ? FullScreenMovieControlMode.CancelOnInput : FullScreenMovieControlMode.Hidden);
		yield return null;
		isMovieFinished = true;
	}
}
