// Stand-in for UnityEngine.RuntimePlatform and NetworkReachability (what Unity's Application reports about the device).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        // The game's server is reached on this machine's own network.
        ReachableViaLocalAreaNetwork = 2
    }
}
