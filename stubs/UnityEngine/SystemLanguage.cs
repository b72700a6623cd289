// Stand-in for UnityEngine.SystemLanguage (Unity engine API).
namespace UnityEngine
{
	public enum SystemLanguage
	{
		English,
		French,
		German,
		Italian,
		Spanish
	}
}
