// Stand-in for UnityEngine.Texture, Texture2D and TextureFormat (Unity's images): a texture keeps its size and an RGBA pixel array.
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture : Object
    {
        public int width { get; internal set; }

        public int height { get; internal set; }
    }

    public class Texture2D : Texture
    {
        // RGBA bytes, row 0 at the bottom as in Unity.
        internal byte[] pixels;

        // A blank texture, for placeholders of art that is not here.
        Texture2D() : this(0, 0)
        {
        }

        public Texture2D(int width, int height)
        {
            SetSize(width, height);
            name = string.Empty;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        void SetSize(int w, int h)
        {
            width = Math.Max(w, 0);
            height = Math.Max(h, 0);
            pixels = new byte[width * height * 4];
        }

        // Reads the screen into the texture; nothing is drawn on this screen, so the pixels stay as they are.
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        // Sends the pixels to the graphics card in Unity; there is none here.
        public void Apply()
        {
        }

        public bool Resize(int width, int height)
        {
            SetSize(width, height);
            return true;
        }

        // Takes the size from a PNG or JPEG file; the pixels start blank.
        public bool LoadImage(byte[] data)
        {
            if (!ImageFiles.ReadSize(data, out int w, out int h))
            {
                return false;
            }
            SetSize(w, h);
            return true;
        }

        public byte[] EncodeToPNG()
        {
            return ImageFiles.EncodePng(pixels, width, height);
        }

        public byte[] EncodeToJPG()
        {
            return ImageFiles.EncodeJpeg(pixels, width, height);
        }

        // Packs the textures in rows into this one (at most maxSize wide) and gives each one's place, as fractions of the atlas.
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
        {
            var places = new int[textures.Length, 2];
            int x = 0, y = 0, rowHeight = 0, usedWidth = 0;
            for (int i = 0; i < textures.Length; i++)
            {
                Texture2D t = textures[i];
                if (x > 0 && x + t.width > maximumAtlasSize)
                {
                    x = 0;
                    y += rowHeight + padding;
                    rowHeight = 0;
                }
                places[i, 0] = x;
                places[i, 1] = y;
                x += t.width + padding;
                rowHeight = Math.Max(rowHeight, t.height);
                usedWidth = Math.Max(usedWidth, x - padding);
            }
            SetSize(Math.Max(usedWidth, 1), Math.Max(y + rowHeight, 1));
            var rects = new Rect[textures.Length];
            for (int i = 0; i < textures.Length; i++)
            {
                Texture2D t = textures[i];
                for (int row = 0; row < t.height; row++)
                {
                    Array.Copy(t.pixels, row * t.width * 4, pixels, ((places[i, 1] + row) * width + places[i, 0]) * 4, t.width * 4);
                }
                rects[i] = new Rect((float)places[i, 0] / width, (float)places[i, 1] / height, (float)t.width / width, (float)t.height / height);
            }
            return rects;
        }
    }
}
