/// <summary>
/// Event states; COMING_SOON at zero is the default for unset fields.
/// </summary>
public enum SWTDEventState
{
	COMING_SOON,
	ACTIVE,
	ENDED
}
