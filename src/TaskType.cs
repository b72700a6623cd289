/// <summary>
/// The kind of a task: standard, repeatable, weekly, special (with its own start and end dates) or
/// planetary (tied to a world).
/// </summary>
public enum TaskType
{
	STANDARD,
	REPEATABLE,
	WEEKLY,
	SPECIAL,
	PLANETARY
}
