/*
 * Drives a level progress bar with star markers. ShowStarProgress sets the bar image width from a
 * 0-to-1 progress value. When the star count has risen since the last call, it swaps star images
 * to the earned sprite and spawns a Spine effect on the highest star. StartNumber carries the last
 * star count between calls.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using WelroTro.Data.PlayerData;

public class BattleSencesAddress : MonoBehaviour
{
    public BattleLogic battlelogic;

    public Image Grodeimage;
    //血条的x坐标 最大值
    public int max;
    //UI最大x坐标
    public int max2;
    //UI最大x坐标等于max-血条的时候
    public int max3;
    //血条为零的时候的位置
    public int zero;
    //开始血条数字
    public int StartNumber;
    public Image[] start;
    public Sprite sakura;

    private int x;
    //预计到达的X坐标
    public float vector3_x;

    //预制体
    public OneTimeSpineAni skeleanimation;
    public int lastposition_X;
    private int s;
    public float saa;

    //滑块UI
    public Slider _slider;
    //滑块轨道
    public GameObject sliderTrack;
    //根据关卡进度调整滑块位置
    public void ShowStarProgress(float index,int _levelStar)
    {
        // Progress is capped at 1, so the bar never grows wider than max3; for example, max3 400
        // and index 0.5 give a width of 200.
        if (index > 1)
            index = 1;
        //X轴移动长度
        vector3_x = max3 * index;

        if(index <= 1)
        {
            RectTransform rTransform = ((Component)Grodeimage.transform).GetComponent<RectTransform>();
            rTransform.sizeDelta = (new Vector2(vector3_x, rTransform.sizeDelta.y));
        }
        
        // Stars are redrawn only when the count rises above the previous call's, so a repeated or
        // lower count plays no effect.
        if (_levelStar > StartNumber)
        {
            ChangeStar(_levelStar);
        }

        // The latest count is stored even when it is lower, so a later rise from it animates
        // again.
        StartNumber = _levelStar;
    }

    //设置所有控件的可显示性
    public void SetScoreUIVisible(bool _visible)
    {
        sliderTrack.gameObject.SetActive(_visible);

        foreach(Image _img in start)
        {
            _img.gameObject.SetActive(_visible);
        }
    }
    /// <summary>
    /// Counts outside 1 to 3 change nothing. Each earned star gets the sakura sprite, but only the
    /// star at index levelStart-1 gets the effect.
    /// </summary>
    private void ChangeStar(int levelStart)//播放获得星星动画
    {
        if(levelStart == 1)
        {
            //spine动画（本应获得动画反馈，可是目前好没设计）
            HpshowSpine(1);
            start[0].sprite = sakura;
        }else if (levelStart == 2)
        {
            //spine动画（本应获得动画反馈，可是目前好没设计）
            HpshowSpine(2);
            start[0].sprite = sakura;
            start[1].sprite = sakura;
        }
        else if (levelStart == 3)
        {
            //spine动画（本应获得动画反馈，可是目前好没设计）
            HpshowSpine(3);
            start[0].sprite = sakura;
            start[1].sprite = sakura;
            start[2].sprite = sakura;
        }
    }

    /// <summary>
    /// i is 1-based and must be within the start array. Nothing is spawned when no prefab is
    /// assigned; the instance is parented under that star image.
    /// </summary>
    public void HpshowSpine(int i)
    {
        if (skeleanimation == null)
        {
            return;
        }
        OneTimeSpineAni prefabs = Instantiate(skeleanimation) as OneTimeSpineAni;
        prefabs.transform.parent = (start[i - 1]).transform;
        prefabs.transform.localPosition = new Vector3(6.6f, -10.2f, -10);
        prefabs.transform.localScale = new UnityEngine.Vector3(80, 80, 100);
        prefabs.PlayerAnimation("Get the stars");
    }
}
