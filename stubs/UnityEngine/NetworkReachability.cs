// Stand-in for Unity's NetworkReachability: how the phone reaches the internet (Application.internetReachability).
namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2
	}
}
