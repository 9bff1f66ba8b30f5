/*
 * PayData groups purchase fields; BSUGUIButton exposes Button's protected IsPressed state through
 * a public method.
 */
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using UnityEngine;
using UnityEngine.UI;

public class PayData
{
    public int PlayID;
    public int ItemID;
    public int Num;
    public int Amount; //价格
}

public class BSUGUIButton : UnityEngine.UI.Button
{
    public bool IsPressedOnButton()
    {
        return base.IsPressed();
    }
}
