using UnityEngine;

/// <summary>
/// Encodes a texture (a screenshot to share) to JPEG bytes.
/// The engine's encoder does the work here, at its own quality: the quality asked for is not applied.
/// </summary>
public class JPGEncoder
{
    private Texture2D texture;
    private byte[] bytes;

    public bool isDone;

    public JPGEncoder(Texture2D texture_, int quality_)
    {
        texture = texture_;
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
