// Stand-in for UnityEngine.Mesh (Unity's 3D shape asset): named only; the game just counts them.
namespace UnityEngine
{
    public class Mesh : Object
    {
    }
}
