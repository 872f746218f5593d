// Stand-in for Unity's RuntimePlatform: the platforms Application.platform can name.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}
}
