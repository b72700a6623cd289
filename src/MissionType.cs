/// <summary>
/// Mission kinds; ESCAPE is zero, so an unset field reads as ESCAPE.
/// </summary>
public enum MissionType
{
	ESCAPE,
	ARENA
}
