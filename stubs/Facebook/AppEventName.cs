// Stand-in for the Facebook SDK's Facebook.AppEventName (Facebook SDK for Unity, 6.x API): names of the predefined app events.
namespace Facebook
{
	public static class AppEventName
	{
		public const string ActivatedApp = "fb_mobile_activate_app";
	}
}
