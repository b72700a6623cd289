/// <summary>
/// Has a single member, Action, naming an Animator state layer.
/// </summary>
public enum AnimatorStateLayer
{
	Action
}
