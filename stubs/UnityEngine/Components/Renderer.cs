// Stand-in for UnityEngine.Renderer, SpriteRenderer and MeshRenderer (Unity's drawing components): keep their values.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] materials = new Material[0];

        public bool enabled { get; set; } = true;

        public int sortingOrder { get; set; }

        public Material[] sharedMaterials
        {
            get { return materials; }
            set { materials = value ?? new Material[0]; }
        }

        // A renderer always has a material to change; a blank one is made when none was set.
        public Material material
        {
            get
            {
                if (materials.Length == 0)
                {
                    materials = new Material[] { new Material { name = string.Empty } };
                }
                return materials[0];
            }
            set
            {
                if (materials.Length == 0)
                {
                    materials = new Material[1];
                }
                materials[0] = value;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public class MeshRenderer : Renderer
    {
    }
}
