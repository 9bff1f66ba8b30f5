/*
 * Fills a sign-in popup for a given day. The day's table entry supplies a count and a prop ID, and
 * the prop entry supplies an icon name loaded from Resources under Prefabs/Sign. DayTips also
 * shows the day number and swaps in a frame sprite, and each method hides a different set of
 * decorations. Deleted clears the owning Sign's flag and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignTips : MonoBehaviour
{

    //游戏中弹出框
    public Image tips1BG;
    public Image tips1Wp;
    public Text Shumu;
    public Text Tian;
    //签到tips
    public Image DayTip;
    public Image Guang;
    public Image Top;
    public Button Guanbi;
    public Button guan;
    [HideInInspector]
    public Sign sign1;
    void Start()
    {

    }
    void Update()
    {

    }
    public void Deleted()
    {
        // Resets the owner's flag before the object goes away.
        sign1.tanchu = false;
        GameObject.Destroy(gameObject);
    }
    //签到tips

    //天数
    public void DayTips(int day)
    {

        SignBiao a;
        a = SignBiaoDan.GetInstance().GetSilpDay(day);
        // Adding the char to the string gives text such as x5 from the first count.
        Shumu.text = 'x' + a.Sum[0].ToString();
        SignPropbattle b;
        // int.Parse throws if the first Name entry is not numeric.
        b = SignPropBattleList.GetInstance().GetSilp(int.Parse(a.Name[0]));
        tips1Wp.sprite = Resources.Load<Sprite>("Prefabs/Sign/" + b.PropIcon);
        Tian.text = a.ID + "天";
        //签到弹出框
        tips1BG.sprite = Resources.Load<Sprite>("Prefabs/Sign/kuang3"); ;
        tips1BG.SetNativeSize();
        Guang.active = false;
        Top.active = false;
        guan.active = false;
    }
    //签到
    public void SignTip(int day)
    {


        SignBiao a;
        a = SignBiaoDan.GetInstance().GetSilpDay(day);
        Shumu.text = 'x' + a.Sum[0].ToString();
        SignPropbattle b;
        b = SignPropBattleList.GetInstance().GetSilp(int.Parse(a.Name[0]));
        tips1Wp.sprite = Resources.Load<Sprite>("Prefabs/Sign/" + b.PropIcon);

        // Unlike DayTips, this keeps the frame sprite and hides DayTip.
        DayTip.active = false;
        guan.active = false;
    }


}
