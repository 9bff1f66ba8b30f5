/*
 * Shows the player's gold count and animates changes to it. Each frame, Update compares
 * playerGolds with targetNum, and on a difference changeNum starts a tween from the number
 * currently on screen to the new value. The tween moves linearly over maxAnimFrame frames and
 * writes text only when the displayed integer changes. When changeLabelBackground is set, the
 * background is resized to the text width after each text change and on the first two frames.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;

public class PlayerInfoUITopGoldsShow : MonoBehaviour {

    public Text text;

    public bool changeLabelBackground = false;

    public RectTransform labelBackground;

    private int originalNum = 0;

    private int nowNum = 0;

    private int targetNum = 0;

    private int runAnimFrame = 0;

    private int maxAnimFrame = 60;

    private bool changeLabelBg = false;

    /// <summary>
    /// Counts down the first two Update calls, so the background is resized even before any text
    /// change.
    /// </summary>
    private int firstChange = 2;

	// Use this for initialization
	void Start () 
	{
		changeNum((int)PlayerInfo.instance.playerData.playerGolds, false);
	}

    void changeNum(int num,bool hasAnim = false) 
	{
        if (!hasAnim)
		{
            originalNum = num;
            nowNum = num;
            targetNum = num;
            changeText(targetNum);
        }
		else
		{
            // Starting from nowNum rather than the old target lets a change that arrives mid-tween
            // continue from the number on screen.
            originalNum = nowNum;
            targetNum = num;
            runAnimFrame = 0;
        }
    }

	// Update is called once per frame
	void Update () 
	{
        if (changeLabelBg || firstChange > 0) 
		{
            if (changeLabelBackground) 
			{
                labelBackground.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, text.rectTransform.rect.size.x + 36);
            }
            changeLabelBg = false;
            firstChange--;
        }

        if (PlayerInfo.instance.playerData.playerGolds != targetNum)
		{
			changeNum ((int)PlayerInfo.instance.playerData.playerGolds,true);
		}


        if (this.nowNum == targetNum)
		{
            return;
        }

		int nowChange = targetNum - originalNum;
		float nowF = 1.0f * nowChange / maxAnimFrame;

		// Example: going from 100 to 160, each frame adds 1, so frame 30 shows 130. The clamps
		// below stop any overshoot past the target in either direction.
		int nowNum = (int)(nowF * runAnimFrame + originalNum);

        if (nowChange < 0 && nowNum < targetNum) {
            nowNum = targetNum;
        }

        if (nowChange >= 0 && nowNum > targetNum) {
            nowNum = targetNum;
        }

        runAnimFrame++;

        // When a change is smaller than maxAnimFrame, truncation often repeats the same integer,
        // and this skips the redundant text write.
        if (this.nowNum == nowNum) {
            return;
        }
        this.nowNum = nowNum;
        changeText(this.nowNum);
    }

	/// <summary>
	/// 改变显示的文本内容
	/// </summary>
	/// <param name="num">Number.</param>
    void changeText(int num) 
	{
		// Besides formatting, this flags the background for resizing on the next Update.
		text.text =  IntToStr.parse(num,6);
        changeLabelBg = true;
    }


}
