/*
 * Checks a typed code against the locally loaded SettingBiaoDan table without any server call. A
 * known, unused code opens a reward popup under the object named Canvas, marks the code used and
 * destroys this panel. Otherwise a prompt says the code is used or invalid.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using LitJson;

public class SettingPrefabs : MonoBehaviour
{
    public Text Setting;
    public SettingBiao seting;
    public Transform App;
    // Use this for initialization
    void Start()
    {
       
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void Settings()
    {
        seting = SettingBiaoDan.GetInstance().GetSilpDay(Setting.text);
        if (seting != null)
        {
            // cishu lives on the shared record inside the singleton list, so a code works once per
            // session; the table never fills it from the file.
            if (seting.cishu == 0)
            {
                GameObject date1 = Resources.Load("Prefabs/Sign/兑换码奖励弹出框") as GameObject;
                Transform app = GameObject.Instantiate(date1.transform) as Transform;
                app.parent = GameObject.Find("Canvas").transform;
                app.localPosition = new Vector3(0, 0, 0);
                app.localScale = new Vector3(1, 1, 1);
                Settingtips setti = app.GetComponent<Settingtips>();
                setti.SettingTips(seting);
                seting.cishu++;
                Over();
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("此兑换码已经使用过了！", "PlayerInfoUICanvas");
            }
        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("无效的兑换码！", "PlayerInfoUICanvas");
        }
    }
    public void Over()
    {
        Destroy(this.gameObject);
    }
}
