// Stand-in for Unity's small enums: platform, network reachability, thread priority.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, IPhonePlayer = 8, Android = 11,
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

	public enum ThreadPriority { Low = 0, Normal = 2 }
}
