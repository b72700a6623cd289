/// <summary>
/// Stars got in a mission at a difficulty. ONE is 0, so the number of stars is the value plus one.
/// </summary>
public enum StarsAmount
{
	ONE,
	TWO,
	THREE
}
