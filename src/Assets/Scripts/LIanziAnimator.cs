using UnityEngine;

// 莲子状态机播放特效脚本
public class LIanziAnimator : MonoBehaviour {

    /// <summary>
    /// Every method in this class has an empty body, so calling them has no effect.
    /// </summary>
    public Animator ani;
    public MainMap_Change mapChange;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    //播放莲子动画更新UI
    public void asdasd(int a)
    {
    }

    // 莲子动画播放完毕
    public void LianziOpenOver()
    {
    }
    // 莲子动画播放完毕
    public void LianziCloseOver()
    {
    }
}
