// Stand-in for UnityEngine.ScriptableObject (Unity's base for data assets): the game's data asset classes derive from it.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
