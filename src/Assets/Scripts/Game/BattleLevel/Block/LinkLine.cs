using UnityEngine;

/// <summary>
/// The line drawn between two linked blocks.
/// </summary>
public class LinkLine : MonoBehaviour
{
    public SpriteRenderer lineSprite;
    // set by the block that draws the line (not a prefab reference)
    public BlockManager blockManager { get; set; }

    public void LinkTowBlock(Block fromBlock, Block toBlock)
    {
        Vector3 from = fromBlock.transform.localPosition;
        Vector3 to = toBlock.transform.localPosition;
        transform.localPosition = new Vector3((from.x + to.x) / 2f, (from.y + to.y) / 2f, -1f);
        float dx = to.x - from.x;
        float dy = to.y - from.y;
        float angle = (float)(System.Math.Atan2(dy, dx) * 180.0 / System.Math.PI);
        transform.localEulerAngles = new Vector3(0, 0, angle);
        float length = (float)System.Math.Sqrt(dx * dx + dy * dy);
        float unit = blockManager.blockEvent.blockSize.x;
        transform.localScale = new Vector3(unit > 0 ? length / unit : 1f, 1f, 1f);
        if (ComboUI.nowShowTexture1 != null)
        {
            ChangeTexture(ComboUI.nowShowTexture1);
        }
    }

    public void ChangeTexture(Sprite sprite)
    {
        lineSprite.sprite = sprite;
    }
}
