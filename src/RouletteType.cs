/// <summary>
/// Roulette kinds; NORMAL at zero is the default, event kinds follow it.
/// </summary>
public enum RouletteType
{ 
	NORMAL,
	CHALLENGE_EVENT,
	ARENA_EVENT
}
