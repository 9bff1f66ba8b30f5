/*
 * Draws one copy level node: its number, a Spine animation for the passed, current or locked
 * state, an optional extra reward icon, and a small up-and-down bob. CopyBattleMain calls Init
 * with a level ID and later RefreshItem; both redraw from CopyBattleManager's curLevel and extra
 * rewards. Clicking forwards the level to CopyBattleMain.GotoBattle.
 */
using System;
using UnityEngine;
using WelroTro;
using WelroTro.Data.Level;
using Spine;
using WelroTro.Data.PlayerData;

using UnityEngine.UI;

public class CopyItem: MonoBehaviour
{

    private float moveTime = 0;
    /// <summary>
    /// Bobbing speed of 6 units per second, multiplied by moveSide for direction.
    /// </summary>
    private Vector3 moveSpeed = new Vector3(0, 6f, 0);
    private float moveMaxTime = 1f;
    private int levelID;
    private int moveSide = 1;
    private Vector3 Original;
    public SkeletonAnimation spineAnim;

    public Image Num;
    public Image Num2;
    public Image passNum;
    public Image Icon;
    void Awake()
    {
        // The animation stays hidden until SetAnim picks a state.
        spineAnim.gameObject.SetActive(false);
    }

    void Start()
    {
        Original = transform.localPosition;
        // Integer Random.Range excludes the upper bound, giving 1 to 99. Even values start the
        // item moving up and odd values start it moving down.
        int dir = UnityEngine.Random.Range(1, 100);

        if (dir % 2 == 0)
        {
            moveSide = 1;
        }
        else
        {
            moveSide = -1;
        }
        // A random starting height within 2 units of the original keeps the nodes out of step with
        // each other.
        float y = UnityEngine.Random.Range(-2f, 2f);
        transform.localPosition = new Vector3(Original.x, Original.y + y, Original.z);
    }
    public void Init(int levelID)
    {
        this.levelID = levelID;
        SetReward();

        SetNum();
        SetAnim();
    }
    private void SetNum()
    {
        Num.gameObject.SetActive(false);
        Num2.gameObject.SetActive(false);
        passNum.gameObject.SetActive(false);

        int temp = CopyBattleManager.GetInstance().LevelIdToCopyID(this.levelID);
        string headString = "num";
        // Passed levels, those below curLevel, use pass sprites and others use num sprites, such
        // as num7 or pass7.
        if (CopyBattleManager.GetInstance().curLevel > this.levelID)
        {
            headString = "pass";
        }
        else
        {
            headString = "num";
        }
        // Copy IDs are drawn digit by digit. One digit uses Num; two digits use passNum or Num2
        // for the tens and its num child for the ones, so passed copy 12 shows pass1 and pass2.
        // Longer IDs leave all three images hidden.
        int numlength = temp.ToString().Length;
        if (numlength == 1)
        {
            Num.gameObject.SetActive(true);
            Num.sprite = WelrotroSprite.LoadSprite("Texture/CopyBattle/" + headString +temp);
            Num.SetNativeSize();
        }
        else if (numlength == 2)
        {
            Debuger.Log("xxxxxxxxxxxxxxxxxxxxx" + temp / 10);

            if (CopyBattleManager.GetInstance().curLevel > this.levelID)
            {
                passNum.gameObject.SetActive(true);
                passNum.sprite = WelrotroSprite.LoadSprite("Texture/CopyBattle/" + headString + temp / 10);
                passNum.SetNativeSize();

                passNum.transform.FindChild("num").GetComponentInChildren<Image>().sprite = WelrotroSprite.LoadSprite("Texture/CopyBattle/" + headString + temp % 10);
                passNum.transform.FindChild("num").GetComponentInChildren<Image>().SetNativeSize();
            }
            else
            {
                Num2.gameObject.SetActive(true);
                Num2.sprite = WelrotroSprite.LoadSprite("Texture/CopyBattle/" + headString + temp / 10);
                Num2.SetNativeSize();

                Num2.transform.FindChild("num").GetComponentInChildren<Image>().sprite = WelrotroSprite.LoadSprite("Texture/CopyBattle/" + headString + temp % 10);
                Num2.transform.FindChild("num").GetComponentInChildren<Image>().SetNativeSize();            
            }
            
        }
        
    }

    public void ClickLevel()
    {
        Debuger.Log("=======================" + this.levelID);
        CopyBattleMain.instance.GotoBattle(this.levelID);
    }

    public void SetAnim()
    {
        spineAnim.gameObject.SetActive(true);
        if (this.levelID < CopyBattleManager.GetInstance().curLevel)
        {
            // Range(0, 100) % 3 picks one of three finish animations; 0 comes up 34 times in 100
            // and the other two 33 times each.
            int ss = UnityEngine.Random.Range(0, 100);
            ss = ss % 3;
            switch (ss)
            {
                case 0:
                    this.spineAnim.AnimationName = "GK_finish";
                    break;
                case 1:
                    this.spineAnim.AnimationName = "GK_finish2";
                    break;
                case 2:
                    this.spineAnim.AnimationName = "GK_finish3";
                    break;
            }
        }
        else if (this.levelID == CopyBattleManager.GetInstance().curLevel)
        {
            // Only the first redraw after curLevel advances plays the entry animation. Clearing
            // isChange makes later redraws use the stopped pose.
            if (CopyBattleManager.GetInstance().isChange)
            {
                this.spineAnim.AnimationName = "GK_now_in";
                spineAnim.state.Event += SpineAnim1Finish;
                CopyBattleManager.GetInstance().isChange = false;
            }
            else
            {
                this.spineAnim.AnimationName = "GK_now_stop";
            }
        }
        else
        {
            this.spineAnim.AnimationName = "GK_close";
        }
    }

    private void SpineAnim1Finish(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Switches to the stopped pose when the entry animation fires the event whose string
        // matches.
        if (e.Data != null && e.String.Equals("huidiao"))
        {
            this.spineAnim.AnimationName = "GK_now_stop";
        }
    }

    public void RefreshItem()
    {
        SetReward();
        SetNum();
        SetAnim();
    }

    private void SetReward()
    {
        // Extra rewards are keyed by the copy ID as text, so level 1005 looks up key 5.
        string id = CopyBattleManager.GetInstance().LevelIdToCopyID(this.levelID).ToString();
        RewardData data = CopyBattleManager.GetInstance().GetExtraReward(id);
         
        if(data != null)
        {
            PropData prodata = PropDataList.GetInstance().GetPropdata(data.PropID);
            // The icon shows only when the reward's prop is known and the level has not been
            // reached yet; otherwise its parent is hidden.
            if(prodata != null && CopyBattleManager .GetInstance().curLevel<this.levelID)
            {
                Icon.transform.parent.gameObject.SetActive(true);
                Icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/"+prodata.Item_IconFileName);
                Icon.SetNativeSize();
            }else{
                Icon.transform.parent.gameObject.SetActive(false);
            }
        }
        else{
            Icon.transform.parent.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        Vector3 move = moveSpeed * Time.deltaTime * moveSide;

        transform.localPosition += move;

        // Positions are truncated to whole units before comparing, so the item turns around once
        // it goes more than 3 units above or below its original height.
        if ((int)transform.localPosition.y < (int)Original.y - 3)
        {
            moveSide = 1;
        }
        else if ((int)transform.localPosition.y > (int)Original.y + 3)
        {
            moveSide = -1;
        }
    }
}
