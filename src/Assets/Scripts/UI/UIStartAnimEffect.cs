/*
 * On each enable, resets the anchored position to startPos, then fires the Animator's PlayEffect
 * trigger once after DelayTime seconds of scaled time. Disabling also restores startPos, so the
 * next show starts from the same place.
 */
using UnityEngine;

public class UIStartAnimEffect : MonoBehaviour {

    public string EffectName;
    public Vector2 startPos;

    bool isPlay;

    public float DelayTime = 1f;

    float curDelayTime;

    RectTransform rectTransform;

    Animator anim;

    void Awake()
    {
        
        rectTransform = (RectTransform)transform;
        anim = GetComponent<Animator>();
    }

    void OnEnable()
    {
        PlayEffect();
    }

    void OnDisable()
    {
        rectTransform.anchoredPosition = startPos;
    }

    /// <summary>
    /// 恢复到开始效果
    /// </summary>
    public void PlayEffect()
    {
        isPlay = true;
        rectTransform.anchoredPosition = startPos;
        curDelayTime = 0f;
        
    }

    void Update()
    {
        if (isPlay)
        {
            curDelayTime += Time.deltaTime;
            if (curDelayTime >= DelayTime)
            {
                anim.SetTrigger("PlayEffect");
                isPlay = false;
            }
        }
    }
}
