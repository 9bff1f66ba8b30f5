/*
 * Reward popup that shows a multiplier and the reward amount in two texts, then destroys itself
 * three seconds after InitData.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShakeReward : MonoBehaviour {
    public Text ReawrdNum;
    public Text ReawrdNum2;
    public Text Multiple;
    public Animator anim;

    /// <summary>
    /// 设置数据
    /// </summary>
    public void InitData(int multiple,int reawrdNum)
    {
        Multiple.text = multiple.ToString();
        ReawrdNum.text ="+"+ reawrdNum;
        ReawrdNum2.text = "+" + reawrdNum;
        // Close is invoked by name, so renaming it stops the timed removal.
        Invoke("Close", 3f);
    }


    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        GameObject.Destroy(this.gameObject);
    }

}
