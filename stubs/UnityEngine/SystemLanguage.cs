// Stand-in for Unity's SystemLanguage: the phone's language (Application.systemLanguage).
namespace UnityEngine
{
	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		Unknown = 42
	}
}
