/// <summary>
/// The possible states of the get account response status
/// </summary>
public enum GetAccountResponseStatus
{
	/// <summary>
	/// ALREADY_LINKED is 0 and so the default; reordering changes every member's number.
	/// </summary>
	ALREADY_LINKED, // Loading current account that the user has linked to
	LINKED, // All done, user has successfull linked to (Facebook) account
	ASK_LINK, // The user can linked to a new account and has the option to do so
	ASK_LOAD // The user does not have a linked account. We don't know if the local data is older or newer than the account data. Ask the user to load local data.
}
