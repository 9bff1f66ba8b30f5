using UnityEngine;

/// <summary>
/// Blinks a block's sprite a few times.
/// </summary>
public class BlockFlash : MonoBehaviour
{
    public float flashTime = 0.6f;
    public int flashCount = 3;

    private float lessTime = 0;
    private SpriteRenderer flashSprite;

    public void StartFlash()
    {
        if (flashSprite == null)
        {
            Block block = GetComponent<Block>();
            if (block != null)
            {
                flashSprite = block.showSprite;
            }
        }
        lessTime = flashTime;
    }

    void Update()
    {
        if (lessTime <= 0 || flashSprite == null)
        {
            return;
        }
        lessTime -= Time.deltaTime;
        Color color = flashSprite.color;
        float alpha = 1f;
        if (lessTime > 0)
        {
            float phase = (flashTime - lessTime) / flashTime * flashCount;
            alpha = 0.4f + 0.6f * Mathf.Abs(Mathf.Cos(phase * Mathf.PI));
        }
        flashSprite.color = new Color(color.r, color.g, color.b, alpha);
    }
}
