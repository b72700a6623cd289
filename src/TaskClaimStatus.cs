/// <summary>
/// How a task is claimed: completed, failed, or its rewards collected after it expired.
/// </summary>
public enum TaskClaimStatus
{
	COMPLETED,
	FAILED,
	EXPIRED
}
