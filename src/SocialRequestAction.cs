/// <summary>
/// Which playing Facebook friends the server lists: those who accept an energy request, or those
/// who accept an energy gift.
/// </summary>
public enum SocialRequestAction
{
	acceptsEnergyRequestOfFacebookFriends = 0,
	acceptsEnergyGiftOfFacebookFriends = 1
}
