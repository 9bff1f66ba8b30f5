// Stand-in for TalkingDataManager (the SDK's component that keeps it running in the scene): does nothing.
using UnityEngine;

public class TalkingDataManager : MonoBehaviour
{
}
