using UnityEngine;

/// <summary>
/// When the board is laid out, a block falls from above into its cell; the component turns itself off after.
/// </summary>
public class BlockFirstDrop : MonoBehaviour
{
    public float dropHeight = 3f;
    public float dropTime = 0.4f;

    private bool started = false;
    private float time;
    private Vector3 targetPos;

    void Update()
    {
        Block block = GetComponent<Block>();
        if (block != null && block.blockMovement != null)
        {
            // a move (drop, shuffle) takes the block to its cell itself
            started = false;
            enabled = false;
            return;
        }
        if (!started)
        {
            started = true;
            time = 0;
            targetPos = transform.localPosition;
        }
        time += Time.deltaTime;
        float t = Mathf.Min(1f, time / dropTime);
        transform.localPosition = new Vector3(targetPos.x, targetPos.y + dropHeight * (1f - t * t), targetPos.z);
        if (t >= 1f)
        {
            transform.localPosition = targetPos;
            started = false;
            enabled = false;
        }
    }
}
