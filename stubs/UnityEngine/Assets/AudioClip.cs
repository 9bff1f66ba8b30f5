// Stand-in for UnityEngine.AudioClip (Unity's sound asset): sounds are art that is not here, so a clip is only a named object.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
