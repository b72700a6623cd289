// Stand-in for the Facebook SDK's Facebook.HttpMethod (Facebook SDK for Unity, 6.x API): the method of a Graph call.
namespace Facebook
{
	public enum HttpMethod
	{
		GET
	}
}
