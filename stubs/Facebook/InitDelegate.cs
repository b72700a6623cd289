// Stand-in for the Facebook SDK's Facebook.InitDelegate (Facebook SDK for Unity, 6.x API): called once FB.Init has finished.
namespace Facebook
{
	public delegate void InitDelegate();
}
