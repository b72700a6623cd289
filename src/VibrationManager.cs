using UnityEngine;

/// <summary>
/// Vibrates the device as feedback, unless the player turned vibration off in the settings.
/// </summary>
public class VibrationManager : Singleton<VibrationManager>
{
	private const string ENABLED_KEY = "VIBRATION_ENABLED";

	/// <summary>
	/// On until the player turns it off; the choice is kept between sessions.
	/// </summary>
	public bool IsEnabled
	{
		get { return KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).GetValue(ENABLED_KEY, true); }
		set { KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).SetValueAsync(ENABLED_KEY, value); }
	}

	public void Vibrate()
	{
		if (IsEnabled)
		{
			Handheld.Vibrate();
		}
	}
}
