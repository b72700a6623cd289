public enum AnimatorStateLayer
{
	Action
}
