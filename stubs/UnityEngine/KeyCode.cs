// Stand-in for UnityEngine.KeyCode (Unity engine API): the keys the game's files name.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		Alpha1 = 49, Alpha2, Alpha3, Alpha4,
		A = 97, D = 100, S = 115, U = 117, W = 119, Z = 122
	}
}
