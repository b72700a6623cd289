// Stand-in for NGUI's UIPlaySound (Tasharen NGUI): plays its clip (silently, through NGUITools.PlaySound) on the UI message its trigger names.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnPress,
		OnRelease,
		OnEnable,
		OnDisable,
	}

	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
	public float volume = 1f;
	public float pitch = 1f;

	public virtual void Play()
	{
		NGUITools.PlaySound( audioClip, volume, pitch );
	}

	void PlayOn( Trigger t )
	{
		if( trigger == t && isActiveAndEnabled )
			Play();
	}

	void OnEnable()
	{
		PlayOn( Trigger.OnEnable );
	}

	void OnDisable()
	{
		if( trigger == Trigger.OnDisable && enabled )
			Play();
	}

	void OnPress( bool isPressed )
	{
		PlayOn( isPressed ? Trigger.OnPress : Trigger.OnRelease );
	}

	void OnClick()
	{
		PlayOn( Trigger.OnClick );
	}
}
