using UnityEngine;
using WelroTro.Data.PlayerData;
using UnityEngine.UI;

/// <summary>
/// 钻石管理
/// </summary>
public class PlayerInfoUITopDiamondShow : MonoBehaviour
{
    /// <summary>
    /// 指向钻石的看版
    /// </summary>
    public Text text;

    /// <summary>
    /// 动画前的钻石数目
    /// </summary>
    float originalNum;
    /// <summary>
    /// 动画时显示的钻石数目
    /// </summary>
    float nowNum;
    /// <summary>
    /// 目标钻石数目
    /// </summary>
    float targetNum;
    /// <summary>
    /// 动画运行的进度
    /// </summary>
    int runAnimFrame;
    /// <summary>
    /// 动画的循环次数
    /// </summary>
    int maxAnimFrame = 60;
    /// <summary>
    /// 增长背景显示
    /// </summary>
    public bool changeLabelBackground;
    /// <summary>
    /// 背景上的Y值
    /// </summary>
    public RectTransform labelBackground;

    /// <summary>
    /// Set by changeText, so the background is resized on the next Update.
    /// </summary>
    bool changeLabelBg;
    /// <summary>
    /// Forces the background resize on the first two Update calls, even without a change.
    /// </summary>
    int firstChange = 2;
    // Use this for initialization
    void Start()
    {
        changeNum(PlayerInfo.instance.playerData.playerDiamonds, false);

    }
    /// <summary>
    /// 改变数值显示  
    /// </summary> 
    /// <param name="num">目标钻石数目</param>  
    /// <param name="hasAnim">是否有动画</param>  
    void changeNum(float num, bool hasAnim = false)
    {
        //没动画时  将数值立即赋值为目标数值
        if (!hasAnim)
        {
            originalNum = num;
            nowNum = num;
            targetNum = num;
            changeText(targetNum);
            
        }
        else
        {
            originalNum = nowNum;
            targetNum = num;
            runAnimFrame = 0;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The resize runs before the count step. It therefore reflects text set on an earlier
        // frame.
        if (changeLabelBg || firstChange > 0)
        {
            if (changeLabelBackground)
            {
                // The background is the text width plus 36, e.g. 120-wide text gives 156.
                labelBackground.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, this.text.rectTransform.rect.size.x + 36);
            }
            changeLabelBg = false;
            firstChange--;
        }

        //由于改变钻石数量需要服务器交互，过程比较复杂，所以在updeate中检测
        //只要缓存的钻石数 和玩家的钻石数 不同   即 服务器中钻石数目发生了改变 
        //  则 更改显示 做动画
        if (PlayerInfo.instance.playerData.playerDiamonds != targetNum)
        {
            changeNum(PlayerInfo.instance.playerData.playerDiamonds, true);
        }

        //显示数目与玩家实际数目相同  则不调用动画
        if (nowNum == targetNum)
        {
            return;
        }

        //动画开始运行
        float deltaNum = targetNum - originalNum;
        float kvaz = 1.0f * deltaNum / maxAnimFrame;
        // The count is interpolated in float. The display truncates it, so 12.9 shows as 12.
        float tempNum = kvaz * runAnimFrame + originalNum;
        if (deltaNum < 0 && tempNum < targetNum) tempNum = targetNum;
        if (deltaNum >= 0 && tempNum > targetNum) tempNum = targetNum;
        runAnimFrame++;
        // Skips the redraw when this frame's value equals the one already shown.
        if (nowNum == tempNum) return;
        nowNum = tempNum;
        changeText(nowNum);
    }
    private void changeText(float num)
    {
        text.text = IntToStr.parse((int)num, 6);
        changeLabelBg = true;

    }
}
