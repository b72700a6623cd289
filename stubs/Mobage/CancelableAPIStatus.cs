// Stand-in for the Mobage SDK's Mobage.CancelableAPIStatus (platform SDK): how a call that the user can cancel ended.
namespace Mobage
{
	public enum CancelableAPIStatus
	{
		CancelableAPIStatusSuccess,
		CancelableAPIStatusCancel,
		CancelableAPIStatusError
	}
}
