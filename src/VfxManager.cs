/// <summary>
/// The player's choice between the high-end visual effects and the lighter ones.
/// </summary>
public class VfxManager : Singleton<VfxManager>
{
	private const string HIGH_END_KEY = "HIGH_END_GRAPHICS_ENABLED";

	/// <summary>
	/// On until the player turns it off; the choice is kept between sessions.
	/// </summary>
	public bool IsHighEndGraphicsEnabled
	{
		get { return KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).GetValue(HIGH_END_KEY, true); }
		set { KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).SetValueAsync(HIGH_END_KEY, value); }
	}
}
