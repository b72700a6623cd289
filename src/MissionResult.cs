/// <summary>
/// Mission outcomes; WIN is zero, so an unset result reads as WIN.
/// </summary>
public enum MissionResult
{
    WIN,
    LOSE,
    RETREAT,
	TIMES_UP
}
