/// <summary>
/// How an animation behaves against the others: whether it loops, how hard it is to interrupt and
/// whether the default animation follows it.
/// </summary>
public class SWAnimationInfo
{
	public bool doesLoop;
	public int priority;
	public bool playIdleAfter;

	public SWAnimationInfo(bool doesLoop, int priority, bool playIdleAfter)
	{
		this.doesLoop = doesLoop;
		this.priority = priority;
		this.playIdleAfter = playIdleAfter;
	}
}
