using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;

/// <summary>
/// Shows the player's virus count, stepping the label toward a new value over about 60 frames.
/// </summary>
public class PlayerInfoUITopVIRUS : MonoBehaviour {

	public Text text;

	/// <summary>
	/// The original number.
	/// </summary>
    private int originalNum = 0;

	/// <summary>
	/// The now number.
	/// </summary>
    private int nowNum = 0;

	/// <summary>
	/// The target number.
	/// </summary>
    private int targetNum = 0;

	/// <summary>
	/// The run animation frame.
	/// </summary>
    private int runAnimFrame = 0;

	/// <summary>
	/// The max animation frame.
	/// </summary>
    private int maxAnimFrame = 60;

	// Use this for initialization
	void Start () 
	{
		changeNum(PlayerInfo.instance.playerData.playerVirus,false);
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
            originalNum = nowNum;
            targetNum = num;
            runAnimFrame = 0;
        }
    }

	// Update is called once per frame
	void Update () 
	{
		if (PlayerInfo.instance.playerData.playerVirus != targetNum)
		{
			// A new target during an animation restarts it from the value shown now.
			changeNum (PlayerInfo.instance.playerData.playerVirus,true);
		}


        if (this.nowNum == targetNum)
		{
            return;
        }

		int nowChange = targetNum - originalNum;
		// Each frame adds change/60. For example, going from 0 to 120 adds 2 per frame and
		// finishes on frame 60.
		float nowF = 1.0f * nowChange / maxAnimFrame;

		int nowNum = (int)(nowF * runAnimFrame + originalNum);

        // These clamps keep float rounding from passing the target.
        if (nowChange < 0 && nowNum < targetNum) {
            nowNum = targetNum;
        }

        if (nowChange >= 0 && nowNum > targetNum) {
            nowNum = targetNum;
        }

        runAnimFrame++;

        // The text is only rewritten when the integer actually changes.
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
		text.text =  IntToStr.parse(num,6);
    }
}
