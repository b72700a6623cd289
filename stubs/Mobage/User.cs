// Stand-in for the Mobage SDK's Mobage.User (platform SDK): a platform user, as People.getCurrentUser answers it; the game only holds it.
namespace Mobage
{
	public class User
	{
	}
}
