/// <summary>
/// Whether an achievement counts one specific target (mission, tower class) or any.
/// </summary>
public enum TargetType
{
	ANY,
	SPECIFIC
}
