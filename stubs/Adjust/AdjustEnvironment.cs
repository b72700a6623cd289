// Stand-in for the Adjust SDK's com.adjust.sdk.AdjustEnvironment (attribution SDK): the sandbox or production environment.
namespace com.adjust.sdk
{
	public enum AdjustEnvironment
	{
		Sandbox,
		Production
	}
}
