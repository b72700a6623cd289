/// <summary>
/// Inbox kinds with explicit values 0 and 1, so reordering keeps them.
/// </summary>
public enum InboxType
{
	REWARD = 0,
	REQUEST = 1
}
