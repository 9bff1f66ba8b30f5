// Stand-in for UnityEngine.Collider, BoxCollider, Collider2D and BoxCollider2D (Unity's physics shapes): keep their boxes.
namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        // The world box: a unit box at the object, scaled as the object is.
        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(System.Math.Abs(scale.x), System.Math.Abs(scale.y), 0f));
            }
        }
    }
}
