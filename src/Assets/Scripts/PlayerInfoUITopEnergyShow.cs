/*
 * Shows remaining and maximum energy as a fixed-width "num/max" label and follows PlayerInfo by
 * polling in Update. A change in either value starts a step toward the new number. With
 * maxAnimFrame at 1, the step takes two frames: the first shows the old value and the second the
 * target. While infinite energy time remains, the label is blank and the background is fixed at
 * width 142. When that time runs out, the display is reset at once. After each text change, the
 * background can be resized to the text width plus 36.
 */
using UnityEngine;
using WelroTro.Data.PlayerData;
using UnityEngine.UI;

/// <summary>
/// 能量管理
/// </summary>
public class PlayerInfoUITopEnergyShow : MonoBehaviour
{
    /// <summary>
    /// 指向能量的Text
    /// </summary>
    public Text text;

    /// <summary>
    /// 动画前的能力数目
    /// </summary>
    int originalNum;
    /// <summary>
    /// 动画时显示的能量花
    /// </summary>
    int nowNum;
    /// <summary>
    /// 目标能量数目
    /// </summary>
    int targetNum;
    /// <summary>
    /// 目标最大能量数目
    /// </summary>
    int targetMaxNum;
    /// <summary>
    /// 动画运行的进度
    /// </summary>
    int runAnimFrame;
    /// <summary>
    /// 动画的循环次数
    /// </summary>
    int maxAnimFrame = 1;

    /// <summary>
    /// 增长背景显示
    /// </summary>
    public bool changeLabelBackground;
    /// <summary>
    /// 背景上的Y值
    /// </summary>
    public RectTransform labelBackground;


    /// <summary>
    /// Set by changeText so the next Update resizes the background to the new text width.
    /// </summary>
    bool changeLabelBg;

    /// <summary>
    /// Marks that the infinite-energy display was shown, so its end triggers one reset to the real
    /// values.
    /// </summary>
    bool resetstate;

    /// <summary>
    /// Forces the background resize on the first two Updates, whether or not the text changed.
    /// </summary>
    int firstChange = 2;

    // Use this for initialization
    void Start()
    {
        changeNum(PlayerInfo.instance.playerData.playerRemainEnergy, PlayerInfo.instance.playerData.playerMaxEnergy, false);
    }
    /// <summary>
    /// 改变数值显示  
    /// </summary> 
    /// <param name="num">目标能量数目</param>  
    /// <param name="maxNum">目标最大能量数目</param>  
    /// <param name="hasAnim">是否有动画</param>  
    void changeNum(int num, int maxNum, bool hasAnim = false)
    {
        //没动画时  将数值立即赋值为目标数值
        if (!hasAnim)
        {
            originalNum = num;
            nowNum = num;
            targetNum = num;
            targetMaxNum = maxNum;
            changeText(targetNum, targetMaxNum);
        }
        else
        {
            originalNum = nowNum;
            targetNum = num;
            targetMaxNum = maxNum;
            runAnimFrame = 0;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Returns before any other work, so no animation or resize runs while infinite energy
        // lasts.
        if (PlayerInfo.instance.playerData.infiniteEneryLeftTime > 0){
            text.text =  string.Empty;
            labelBackground.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 142);
            resetstate = true;
            return;
        }
        else
        {
            if (resetstate)
            {
                changeNum(PlayerInfo.instance.playerData.playerRemainEnergy, PlayerInfo.instance.playerData.playerMaxEnergy, false);
                resetstate = false;
            }
        }

       

        if (changeLabelBg || firstChange > 0)
        {
            if (changeLabelBackground)
            {
                if (PlayerInfo.instance.playerData.infiniteEneryLeftTime > 0)
                {
                    labelBackground.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 10 + 132);
                }
                else
                {
                    labelBackground.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, this.text.rectTransform.rect.size.x + 36);
                }

            }
            changeLabelBg = false;
            firstChange--;
        }

        //由于改变能量数量需要服务器交互，过程比较复杂，所以在updeate中检测
        //只要缓存的能量数 和玩家的能量数 不同   即 服务器中能量数目发生了改变 
        //  则 更改显示 做动画
        if (PlayerInfo.instance.playerData.playerRemainEnergy != targetNum || PlayerInfo.instance.playerData.playerMaxEnergy != targetMaxNum)
        {
            // A change in the maximum alone also restarts the step, keeping the label's second
            // number current.
            changeNum(PlayerInfo.instance.playerData.playerRemainEnergy, PlayerInfo.instance.playerData.playerMaxEnergy, true);
        }

        //显示数目与玩家实际数目相同  则不调用动画
        if (nowNum == targetNum)
        {
            // Only the remaining count is stepped; a new maximum is shown only when the remaining
            // count is redrawn, for example by the no-animation reset after infinite energy ends.
            return;
        }

        //动画开始运行
        int deltaNum = targetNum - originalNum;
        float kvaz = 1.0f * deltaNum / maxAnimFrame;

        // Worked through with maxAnimFrame 1: from 3 to 5, frame 0 gives 3, which matches nowNum,
        // so Update returns, and frame 1 gives 5, which is shown.
        int tempNum = (int)(kvaz * runAnimFrame + originalNum);
        // The clamps keep the shown value from passing the target in either direction.
        if (deltaNum < 0 && tempNum < targetNum)
            tempNum = targetNum;
        if (deltaNum >= 0 && tempNum > targetNum)
            tempNum = targetNum;
        runAnimFrame++;
        if (nowNum == tempNum)
            return;
        nowNum = tempNum;
        changeText(nowNum, targetMaxNum);
    }
    private void changeText(int num, int maxNum)
    {
        // Leaves changeLabelBg unset while infinite energy is active, so no resize follows a blank
        // label.
        if (PlayerInfo.instance.playerData.infiniteEneryLeftTime>0)
        {
            text.text = string.Empty;
        }
        else
        {
            text.text = IntToStr.parse(num, 6) + @"/" + IntToStr.parse(maxNum, 6);
            changeLabelBg = true;
        }
    }
}
