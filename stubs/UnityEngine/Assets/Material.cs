// Stand-in for UnityEngine.Material and Shader (Unity's drawing settings): keep the values set on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material()
        {
        }

        // A copy of another material's settings.
        public Material(Material source)
        {
            shader = source.shader;
            mainTexture = source.mainTexture;
            values = new Dictionary<string, object>(source.values);
        }

        public Shader shader { get; set; }

        public Texture mainTexture { get; set; }

        public int GetInt(string name)
        {
            return values.TryGetValue(name, out object v) && v is int i ? i : 0;
        }

        public void SetInt(string name, int value)
        {
            values[name] = value;
        }

        public void SetColor(string name, Color value)
        {
            values[name] = value;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            values[name + "_Offset"] = value;
        }

        public void SetTextureScale(string name, Vector2 value)
        {
            values[name + "_Scale"] = value;
        }
    }

    public class Shader : Object
    {
        // There are no shader files here: the shader found is the one named.
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }
}
