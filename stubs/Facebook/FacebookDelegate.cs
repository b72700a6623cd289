// Stand-in for the Facebook SDK's Facebook.FacebookDelegate (Facebook SDK for Unity, 6.x API): the callback of a login, dialog or Graph call.
namespace Facebook
{
	public delegate void FacebookDelegate( FBResult result );
}
