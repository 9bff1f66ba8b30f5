using UnityEngine;

/// <summary>
/// Makes a block pop: bigger when it joins the chain, a little bigger when a chain passes next to it.
/// </summary>
public class BlockScale : MonoBehaviour
{
    public float linkScale = 1.2f;
    public float zoomScale = 1.1f;
    public float scaleTime = 0.2f;

    private float topScale = 1f;
    private float time = -1f;

    public void ScaleBlock()
    {
        StartPop(linkScale);
    }

    public void StartZoom()
    {
        StartPop(zoomScale);
    }

    void StartPop(float scale)
    {
        topScale = scale;
        time = 0;
    }

    void Update()
    {
        if (time < 0)
        {
            return;
        }
        time += Time.deltaTime;
        float t = time / scaleTime;
        if (t >= 1f)
        {
            time = -1f;
            transform.localScale = Vector3.one;
            return;
        }
        // up in the first half, back down in the second
        float s = 1f + (topScale - 1f) * (1f - Mathf.Abs(t * 2f - 1f));
        transform.localScale = new Vector3(s, s, 1f);
    }
}
