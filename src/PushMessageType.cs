/// <summary>
/// Push message kinds, with RETENTION as the only and default member.
/// </summary>
public enum PushMessageType
{
	RETENTION
}
