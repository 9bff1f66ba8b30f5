using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using LitJson;
using Spine.Unity;

public class BattleProp : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows a prompt on PlayerInfoUICanvas and nothing more; no battle state is touched.
    /// </summary>
    public void TopoleBattle()
    {
        SystemPopUpBox.GetInstance().ShowPromptInfoBg("此功能尚未开启", "PlayerInfoUICanvas");
    }
}
