/*
 * Tracks the current combo tier for a chain of linked blocks and drives its feedback: a Spine
 * effect child, the per-tier comboList objects, the link-line sprite and sounds. GetATK_COE maps a
 * link count to an attack coefficient and a tier from -1 to 2, plays the matching sounds and calls
 * ShowCombo. ShowCombo compares the new tier with NowShowIndex to pick an enter, upgrade,
 * downgrade or steady looping clip, then calls ChangeLinkLine with tier + 1. CompleteDelegate
 * replaces a finished transition clip with its looping clip, and HiddenShowCombo resets the tier
 * to -1. Start has to run before ShowCombo because it creates the effect object.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;

public class ComboUI : MonoBehaviour
{
    //1.2,1.5,2.0
    public string[] comboSucessWord;
    /// <summary>
    /// Parallel to comboSucessWordColor_down and indexed by tier; ComboCell and
    /// ShowLinkSucessComboWord read both arrays at the same index, so each array needs an entry for
    /// every tier index used.
    /// </summary>
    public Color[] comboSucessWordColor_up;
    public Color[] comboSucessWordColor_down;
    public GameObject[] comboList;
    public BlockManager manager;

    public bool yesorno;
    private SkeletonAnimation skeletonanimation;
    private GameObject _aniamtionobj;//实例化动画
    public GameObject skeleanimationObject;
    public bool actives;




    //连线的边框 1.2,1.5,1.8 0.0
    public Sprite[] textures1;
    //显示的那个 combo库存
    static public Sprite nowShowTexture1;
    //连线的凤凰 1.2,1.5,2.0 0.2
    static public Sprite nowShowTexture2;

    //当前显示的 combo 索引
    public int NowShowIndex = -1;
    void Start()
    {
        // The field is static, so the most recently started ComboUI sets the shared link-line
        // sprite. Index 0 is the sprite for no combo, matching ChangeLinkLine(index + 1) at tier
        // -1.
        nowShowTexture1 = textures1[0];
        // The Spine effect is a child clone of skeleanimationObject. ShowCombo activates it only
        // when entering tier 0 and deactivates it only when tier 0 drops to an out-of-range index.
        _aniamtionobj = Instantiate(skeleanimationObject) as GameObject;
        _aniamtionobj.transform.parent = gameObject.transform;
        _aniamtionobj.transform.localPosition = new Vector3(1, 37.8f, 0f);
        _aniamtionobj.transform.localScale = new Vector3(105, 105, 0);
        skeletonanimation = _aniamtionobj.GetComponent<SkeletonAnimation>();
    }

    void Awake()
    {
       
    }


    /// //1.2,1.5,2.0连线动画
    public void ShowCombo(int index)
    {
        //GetInstance 弹出当前 Combo
        if (index > NowShowIndex)
        {
            // The combo sound plays only when the tier rises, such as -1 to 0 or 1 to 2, not when
            // it repeats or drops.
            manager.blockSound.PlayComboSound();
        }

        //隐藏旧的
        if (NowShowIndex >= 0 && NowShowIndex < comboList.Length)
        {
            // NowShowIndex starts at -1 and returns to -1 after a short link, so the range check
            // skips this when there is no previous tier.
            comboList[NowShowIndex].SetActive(false);
        }
        //显示新的 combo
        if (index >= 0 && index < comboList.Length)
        {
            //攻击升级特效
            if (index > NowShowIndex)
            {
                // Transition clips play once. The complete handler then switches to the matching
                // looping clip, so "1.2-1.5" becomes "1.5".
                skeletonanimation.loop = false;
                if (index == 0)
                {
                    skeletonanimation.AnimationName = "1.2in";
                    skeletonanimation.state.Complete += CompleteDelegate;
                    // Entering tier 0 is the only upgrade that activates the effect object.
                    _aniamtionobj.SetActive(true);
                }
                if (index == 1)
                {
                    skeletonanimation.AnimationName = "1.2-1.5";
                    skeletonanimation.state.Complete += CompleteDelegate;
                }
                if (index == 2)
                {
                    skeletonanimation.AnimationName = "1.5-2.0";
                    skeletonanimation.state.Complete += CompleteDelegate;
                }

            }
            else if (index < NowShowIndex)
            {
                // A drop to -1 never reaches this branch because the outer check requires index >=
                // 0. A drop from 2 straight to 0 also plays "1.5-1.2".
                skeletonanimation.loop = false;
                //攻击降级特效

                if (index == -1)
                {

                }
                if (index == 0)
                {
                    skeletonanimation.AnimationName = "1.5-1.2";
                    skeletonanimation.state.Complete += CompleteDelegate;

                }
                if (index == 1)
                {
                    skeletonanimation.AnimationName = "2.0-1.5";
                    skeletonanimation.state.Complete += CompleteDelegate;
                }
            }
            else if (index == NowShowIndex)
            {
                // The tier is unchanged, so the steady clip loops with no transition and no
                // complete handler.
                skeletonanimation.loop = true;
                if (index == 0)
                {
                    skeletonanimation.AnimationName = "1.2";
                }
                if (index == 1)
                {
                    skeletonanimation.AnimationName = "1.5";
                }
                if (index == 2)
                {
                    skeletonanimation.AnimationName = "2.0";
                }
            }

            NowShowIndex = index;
        }
        else if (NowShowIndex == 0)
        {
            // Reached when index is out of range, in practice -1, and the previous tier was 0.
            // Leaving tier 1 or 2 for an out-of-range index changes no clip here.
            skeletonanimation.AnimationName = "0.0";
            if (_aniamtionobj.active)
            {
                _aniamtionobj.SetActive(false);
            }
        }
        // Recorded even when the index is out of range, so -1 clears the tier. The following
        // ChangeLinkLine(index + 1) maps tiers -1..2 to textures1[0..3].
        NowShowIndex = index;
        //改变边框
        ChangeLinkLine(index + 1);
    }


    /// <summary>
    ///1.2,1.5,2.0 攻击特效
    /// </summary>
    public void SkeletionAttack()
    {
        // Plays the current tier's one-shot power clip without subscribing a complete handler. At
        // tier -1, only loop is changed.
        skeletonanimation.loop = false;
        if (NowShowIndex == 0)
        {
            skeletonanimation.AnimationName = "1.2power";
        }
        if (NowShowIndex == 1)
        {
            skeletonanimation.AnimationName = "1.5power";
        }
        if (NowShowIndex == 2)
        {
            skeletonanimation.AnimationName = "2.0power";
        }
    }

    //1.2,1.5,2.0
    public void activesa()
    {
        // Hides the current tier's comboList entry but leaves NowShowIndex and the Spine effect
        // unchanged.
        if (NowShowIndex >= 0)
        {
            comboList[NowShowIndex].SetActive(false);
        }
        else
        {
            return;
        }

    }


    /// <summary>
    /// 改变连边的图片
    /// </summary>
    public void ChangeLinkLine(int index)
    {
        // Every linked block that has a link line gets the new sprite, so lines already drawn
        // change texture as the tier changes. index must be a valid index into textures1.
        nowShowTexture1 = textures1[index];

        for (int i = 0; i < manager.linkBlocks.Count; i++)
        {
            Block block = manager.linkBlocks[i] as Block;

            if (block.linkLine != null)
            {
                block.linkLine.ChangeTexture(nowShowTexture1);
            }
        }
    }


    /// <summary>
    /// mask动画结束 不魔块隐藏
    /// </summary>
    public void HiddenShowCombo()
    {
        //隐藏旧的
        if (NowShowIndex >= 0 && NowShowIndex < comboList.Length)
        {
            comboList[NowShowIndex].SetActive(false);
        }

        // Resetting to -1 makes the next ShowCombo at any tier count as a rise, so the combo sound
        // and entry or upgrade clip play again. Sprites already on block link lines are not
        // changed here.
        NowShowIndex = -1;

        nowShowTexture1 = textures1[0];
    }

    /// <summary>
    /// 获取连线攻击系数 
    /// </summary>
    /// <param name="linkCount"></param>
    /// <returns></returns>
    public float GetATK_COE(int linkCount)
    {
        //攻击系数
        float ATK_COE = 1;
        //用于计算第几级攻击 
        int comboIndex = -1;

        //2级攻击
        if (linkCount >= LinesDefine.COMBO_LEVEL_3)
        {
            // Levels are checked from highest to lowest, so a count at or above COMBO_LEVEL_3 gets
            // COMBO_COE_3 and tier 2 even though it also passes the lower checks. Below
            // COMBO_LEVEL_1 the coefficient stays 1 and the tier stays -1.
            ATK_COE = LinesDefine.COMBO_COE_3;
            comboIndex = 2;
        }
        //1级攻击
        else if (linkCount >= LinesDefine.COMBO_LEVEL_2)
        {
            ATK_COE = LinesDefine.COMBO_COE_2;
            comboIndex = 1;
        }
        //0级攻击
        else if (linkCount >= LinesDefine.COMBO_LEVEL_1)
        {
            comboIndex = 0;
            ATK_COE = LinesDefine.COMBO_COE_1;
        }




        if (linkCount == LinesDefine.COMBO_LEVEL_3)
        {
            // Threshold sounds play only when the count equals a level exactly, so each plays once
            // as a chain grows through that level, not on every later link.
            WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Connect_20");
        }
        else if (linkCount == LinesDefine.COMBO_LEVEL_2)
        {
            WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Connect_15");
        }
        else if (linkCount == LinesDefine.COMBO_LEVEL_1)
        {
            WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Connect_12");
        }

        //GetInstance第几级攻击特效 刚刚开始漂浮
        ShowCombo(comboIndex);

        // Counts below 16 that equal a threshold get no merge sound here, since their threshold
        // sound has already played. Other counts below 16 play "SG_merge_" plus the count capped
        // at 13: 9 gives "SG_merge_9", and 14 or 15 gives "SG_merge_13". Counts of 16 and above
        // also give "SG_merge_13".
        if (linkCount < 16)
        {
            if (linkCount == LinesDefine.COMBO_LEVEL_3)
            {

            }
            else if (linkCount == LinesDefine.COMBO_LEVEL_2)
            {

            }
            else if (linkCount == LinesDefine.COMBO_LEVEL_1)
            {

            }
            else
            {
                if (linkCount > 13) WelrotroAudioSource.GetInstance().PlaySoundOnName("SG_merge_13");
                else WelrotroAudioSource.GetInstance().PlaySoundOnName("SG_merge_" + linkCount);
            }
        }
        else
        {
            WelrotroAudioSource.GetInstance().PlaySoundOnName("SG_merge_13");
        }


        return ATK_COE;



    }

    //显示对应的连线成功的文本
    public void ShowLinkSucessComboWord()
    {

        if (NowShowIndex >= 0)
        {
            // The localized text holds alternatives separated by '&', and one is picked at random.
            // The int overload of Random.Range excludes its upper bound, so "A&B" yields A or B.
            // Nothing is shown at tier -1.
            string temp = WelroTro.WelrotroLanguage.GetInstance().GetText("Level_combo_tipend_" + NowShowIndex);
            string[] strArray = temp.Split('&');

            manager.battleLogic.midWord.CreateWorld(strArray[Random.Range(0, strArray.Length)], comboSucessWordColor_up[NowShowIndex], comboSucessWordColor_down[NowShowIndex]);
        }


    }


    /// <summary>
    /// 判断是那个动画 交改变 index变化 或者 
    /// </summary>
    /// <param name="state"></param>
    /// <param name="trackIndex"></param>
    /// <param name="loopCount"></param>
    public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        #region
        // Runs when any clip subscribed by ShowCombo finishes, and swaps a transition clip for its
        // looping steady clip. The checks run in sequence, so later checks see the name already
        // replaced; "1.2-1.5" becomes "1.5", which no later check matches.
        skeletonanimation.loop = true;
        if (skeletonanimation.AnimationName == "1.2in")
        {
            skeletonanimation.AnimationName = "1.2";
        }
        if (skeletonanimation.AnimationName == "1.2-1.5")
        {
            skeletonanimation.AnimationName = "1.5";
        }
        if (skeletonanimation.AnimationName == "1.5-2.0")
        {
            skeletonanimation.AnimationName = "2.0";
        }
        if (skeletonanimation.AnimationName == "1.5-1.2")
        {
            skeletonanimation.AnimationName = "1.2";
        }
        if (skeletonanimation.AnimationName == "2.0-1.5")
        {
            skeletonanimation.AnimationName = "1.5";
        }
        if (skeletonanimation.AnimationName == "1.2in")
        {
            skeletonanimation.AnimationName = "0.0";
        }
        #endregion
    }
}
