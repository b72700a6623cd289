/// <summary>
/// How the store shows an offer: normally, not at all, or by giving its reward directly.
/// </summary>
public enum DisplayStyle
{
	NORMAL,
	INVISIBLE,
	GIVE_REWARD_ID
}
