// Stand-in for the Mobage SDK's Mobage.SimpleAPIStatus (platform SDK): how a call ended.
namespace Mobage
{
	public enum SimpleAPIStatus
	{
		SimpleAPIStatusSuccess,
		SimpleAPIStatusError
	}
}
