using UnityEngine;

/// <summary>
/// Grows a block out of nothing (a new spawner), or shrinks and regrows it (a shuffle), then calls back.
/// </summary>
public class BlockScaleOut : MonoBehaviour
{
    public delegate void ScaleOverCallBack();

    public ScaleOverCallBack scaleOverCallBack;
    public ScaleOverCallBack shuffScaleOverCallBack;
    public float scaleTime = 0.3f;

    private enum ScaleMode
    {
        None,
        Grow,
        Shuff,
    }
    private ScaleMode mode = ScaleMode.None;
    private float time;

    public void StartScale()
    {
        mode = ScaleMode.Grow;
        time = 0;
        transform.localScale = Vector3.zero;
    }

    public void StartShuffScale()
    {
        mode = ScaleMode.Shuff;
        time = 0;
    }

    void Update()
    {
        if (mode == ScaleMode.None)
        {
            return;
        }
        time += Time.deltaTime;
        float t = Mathf.Min(1f, time / scaleTime);
        float s = mode == ScaleMode.Grow ? t : Mathf.Abs(1f - t * 2f);
        transform.localScale = new Vector3(s, s, 1f);
        if (t < 1f)
        {
            return;
        }
        ScaleMode overMode = mode;
        mode = ScaleMode.None;
        transform.localScale = Vector3.one;
        if (overMode == ScaleMode.Grow)
        {
            if (scaleOverCallBack != null)
            {
                scaleOverCallBack();
            }
        }
        else if (shuffScaleOverCallBack != null)
        {
            shuffScaleOverCallBack();
        }
    }
}
