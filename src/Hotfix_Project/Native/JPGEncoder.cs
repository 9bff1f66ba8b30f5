using UnityEngine;

/// <summary>
/// Encodes a texture (a screenshot to share) to JPEG bytes.
/// The engine's encoder does the work here, so the quality asked for is kept but not applied.
/// </summary>
public class JPGEncoder
{
    private Texture2D texture;
    private int quality;
    private byte[] bytes;

    public bool isDone;

    public JPGEncoder(Texture2D texture_, int quality_)
    {
        texture = texture_;
        quality = Mathf.Clamp(quality_, 1, 100);
        isDone = false;
    }

    public void doEncoding()
    {
        isDone = false;
        bytes = texture.EncodeToJPG();
        isDone = true;
    }

    public byte[] GetBytes()
    {
        return isDone ? bytes : new byte[0];
    }
}
