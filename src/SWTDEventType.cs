/// <summary>
/// Event kinds; CHALLENGE at zero is the default for unset fields.
/// </summary>
public enum SWTDEventType
{
	CHALLENGE,
	ARENA
}
