/*
 * On click, looks up the package-key entry named icon_11, which loads that table on first use.
 */
using UnityEngine;
using WelroTro;

public class TestPackData : MonoBehaviour
{
    string str;

	public void OnClickNow()
	{
        str = "icon_11";
        WelroTro.PackAgeKeyData packData = WelroTro.PackAgeKeyDataList.GetInstance().GetPackAgeData(str);
	}
}
