using UnityEngine;
using UnityEngine.UI;
using  WelroTro.Data.PlayerData;

/// <summary>
/// 顶部金币管理
/// </summary>
public class PlayerINfoUITopGerms : MonoBehaviour {
    /// <summary>
    /// 指向金币的看版
    /// </summary>
    public Text text;
    /// <summary>
    /// 动画前的金币数目
    /// </summary>
    int originalNum;
    /// <summary>
    /// 动画时显示的金币花
    /// </summary>
    int nowNum;
    /// <summary>
    /// 目标金币数目
    /// </summary>
    int targetNum;
    /// <summary>
    /// 动画运行的进度
    /// </summary>
    int runAnimFrame;
    /// <summary>
    /// 动画的循环次数
    /// </summary>
    int maxAnimFrame = 60;
	// Use this for initialization
	void Start () {
        // Shows the starting count without animation. This also sets targetNum, so the first
        // Update does not animate.
        changeNum(PlayerInfo.instance.playerData.playerGerms, false);
	}
    /// <summary>
    /// 改变数值显示  
    /// </summary> 
    /// <param name="num">目标金币数目</param>  
    /// <param name="hasAnim">是否有动画</param>  
    void changeNum(int num, bool hasAnim=false) {
        //没动画时  将数值立即赋值为目标数值
        if (!hasAnim)
        {
            originalNum = num;
            nowNum = num;
            targetNum = num;
            changeText(targetNum);
        }
        else {
            // Restarts from the value currently shown, so a change during an animation continues
            // from there instead of jumping.
            originalNum = nowNum;
            targetNum = num;
            runAnimFrame = 0;
        }
    }
	// Update is called once per frame
	void Update () {
        //由于改变金币数量需要服务器交互，过程比较复杂，所以在updeate中检测
        //只要缓存的金币数  和玩家的金币数 不同   即 服务器中金币数目发生了改变 
        //  则 更改显示 做动画
        if (PlayerInfo.instance.playerData.playerGerms != targetNum)
        {
            changeNum(PlayerInfo.instance.playerData.playerGerms, true);
        }
        //显示数目与玩家实际数目相同  则不调用动画
        if (nowNum == targetNum)
            return;

        //动画开始运行
        int deltaNum = targetNum - originalNum;
        // Per-frame step over 60 frames. For example, 100→160 moves 1 per frame and 100→40 moves
        // -1 per frame.
        float kvaz = 1.0f * deltaNum / maxAnimFrame;

        int tempNum = (int)(kvaz * runAnimFrame + originalNum);
        // Clamps so the last frames never pass the target in either direction.
        if (deltaNum < 0 && tempNum < targetNum)
            tempNum = targetNum;
        if (deltaNum >= 0 && tempNum > targetNum)
            tempNum = targetNum;
        runAnimFrame++;
        // Skips the redraw when truncation leaves the shown value unchanged.
        if (nowNum == tempNum)
            return;
        nowNum = tempNum;
        changeText(nowNum);
	}
    private void changeText(int num)
    {
        text.text = IntToStr.parse(num, 6);
    }
}
