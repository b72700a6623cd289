/// <summary>
/// When a sound of an effect asset starts playing.
/// </summary>
public enum SoundAssetStart
{
	ON_START,
	ON_FIRE
}
