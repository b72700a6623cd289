// Stand-in for NGUI's NGUITools (Tasharen NGUI): the helpers the game calls, adding children, finding a component above an object and playing a UI sound (silently).
using UnityEngine;

public static class NGUITools
{
	static AudioSource soundSource;

	/// <summary>
	/// Adds an empty child to the parent, at its origin, on its layer.
	/// </summary>
	public static GameObject AddChild( GameObject parent )
	{
		return AddChild( parent, true );
	}

	/// <summary>
	/// Adds an empty child to the parent, at its origin, on its layer; undo is an editor option with no effect here.
	/// </summary>
	public static GameObject AddChild( GameObject parent, bool undo )
	{
		GameObject go = new GameObject();
		if( parent != null )
		{
			Transform t = go.transform;
			t.SetParent( parent.transform, false );
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// The component on the object or the nearest one above it.
	/// </summary>
	public static T FindInParents<T>( GameObject go ) where T : Component
	{
		return go == null ? null : go.GetComponentInParent<T>();
	}

	/// <summary>
	/// Plays the clip once on the UI's audio source (nothing is heard); null if there is nothing to play.
	/// </summary>
	public static AudioSource PlaySound( AudioClip clip, float volume = 1f, float pitch = 1f )
	{
		if( clip == null || volume <= 0.01f )
			return null;
		if( soundSource == null )
		{
			GameObject go = new GameObject( "NGUI Sound" );
			Object.DontDestroyOnLoad( go );
			soundSource = go.AddComponent<AudioSource>();
		}
		soundSource.pitch = pitch;
		soundSource.PlayOneShot( clip, volume );
		return soundSource;
	}
}
