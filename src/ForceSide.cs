/// <summary>
/// Force alignment; NONE at zero is the default, meaning neither side.
/// </summary>
public enum ForceSide
{
	NONE,
	LIGHT_SIDE,
	DARK_SIDE
}
