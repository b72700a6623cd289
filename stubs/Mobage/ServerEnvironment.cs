// Stand-in for the Mobage SDK's Mobage.ServerEnvironment (platform SDK): which of the platform's servers the SDK would talk to.
namespace Mobage
{
	public enum ServerEnvironment
	{
		Sandbox,
		Production
	}
}
