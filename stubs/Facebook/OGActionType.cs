// Stand-in for the Facebook SDK's Facebook.OGActionType (Facebook SDK for Unity, 6.x API): what an app request sends or asks for.
namespace Facebook
{
	public enum OGActionType
	{
		Send,
		AskFor
	}
}
