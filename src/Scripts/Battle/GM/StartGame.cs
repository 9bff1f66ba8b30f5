/*
 * Packs the texture array into one 2048×2048 atlas with 2-pixel padding and stores the UV rects
 * PackTextures returns in rects. It writes the PNG-encoded bytes to "alta.jpg" in streaming assets
 * and loads those bytes into a second texture.
 */
using UnityEngine;
using System.IO;

public class StartGame : MonoBehaviour
{
    public Texture2D[] texture;
    public Rect[] rects;
    public void makeTexture()
    {
        Texture2D texture2D = new Texture2D(2048,2048);
        rects = texture2D.PackTextures(texture, 2, 2048);
        byte[] bytes= texture2D.EncodeToPNG();
        File.WriteAllBytes(Application.streamingAssetsPath + "/alta.jpg", bytes);
        Texture2D texture2D1 = new Texture2D(2048, 2048);
        bool bajlkls= texture2D1.LoadImage(bytes);
    }

}
