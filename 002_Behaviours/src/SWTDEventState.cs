public enum SWTDEventState
{
	/// <summary>
	/// COMING_SOON is 0, ACTIVE is 1 and ENDED is 2; COMING_SOON is the default. NONE (3) marks an
	/// event with no state to act on: the event managers leave it alone.
	/// </summary>
	COMING_SOON,
	ACTIVE,
	ENDED,
	NONE
}
