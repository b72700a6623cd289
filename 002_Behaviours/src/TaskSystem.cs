/// <summary>
/// The names the main menu gives a task's result: its kind and its info, paired as TaskResult there.
/// Nothing reads either yet, so both stay without members.
/// </summary>
public static class TaskSystem
{
	public enum Kind
	{
	}

	public class TaskInfo
	{
	}
}
