/*
 * Makes each level model clickable. A short click plays its punch or shake effect and, after 30
 * percent of the effect time, tries to enter the battle whose level number is the object's name.
 */
using UnityEngine;
using WelroTro;

/// <summary>
/// 小木马（关卡）
/// </summary>
public class WoodenHorse : MonoBehaviour {
    /// <summary>
    /// 特效类型
    /// </summary>
    [HideInInspector]
    public ModelEffects.ModelEffectType type = ModelEffects.ModelEffectType.PunchRotation;
    /// <summary>
    /// 震动幅度(x,y,z)
    /// </summary>
    [HideInInspector]
    public Vector3 amount;
    /// <summary>
    /// 震动时间 单位/s
    /// </summary>
    [HideInInspector]
    public float time = 1;

    ///计时器
    private float tempTime;
    ///是否被点击
    private bool isClick;
    ///起始位置
    private Vector3 startPoint;
    bool isDown;
    #region 鼠标事件

    void OnMouseDown()
    {
        isDown = true;
        startPoint = Input.mousePosition;

    }

    void OnMouseUp()
    {
        WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_In");
        // The click sound plays on every release. The effect runs only if the press began on this
        // object, the view is unlocked, and the pointer moved under 30 pixels, so carousel swipes
        // do not trigger it.
        if (isDown && !TimedChallengeController.instance().view.isLocked)
        {
            isDown = false;
            if (Vector3.Distance(startPoint, Input.mousePosition) < 30)
            {
                ModelEffects.UseEffect(type, gameObject, amount, time);
                // With the default time of 1, the battle check runs 0.3 seconds after the click.
                tempTime = time * 0.3f;
                isClick = true;
            }
        }
    }

    void OnMouseExit()
    {
        // Leaving the object cancels the press.
        isDown = false;
    }
    #endregion

    // Update is called once per frame  
    void Update()
    {
        if (isClick)
        {
            tempTime -= Time.deltaTime;

            if (tempTime <= 0)
            {
                GotoBattle();
                isClick = false;
            }
        }
    }

    /// <summary>
    /// Receives the AnimationEnd message that ModelEffects asks iTween to send when the effect
    /// tween ends.
    /// </summary>
    void AnimationEnd()
    {

    }


    void GotoBattle()
    {
        // The GameObject name must be the level number, such as "3".
        int level = int.Parse(gameObject.name);

        int passMaxLevel = LevelRecordDataList.GetInstance().GetTimePassMaxLevel();

        Debuger.Log(level + "," + passMaxLevel);
        // Only the level equal to passMaxLevel opens, as battle ID level + 2000, so 3 becomes
        // 2003. Lower levels report already passed, and higher ones report locked.
        if (passMaxLevel == level)
        {
            TimeBattleManager.GetInstance().EnterTimeLevelDetail(level + 2000);
        }
        else if (passMaxLevel > level)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("此关已过", "PlayerInfoUICanvas");
        }
        else if (passMaxLevel < level)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("当前关卡未解锁", "PlayerInfoUICanvas");
        }

    }
}
