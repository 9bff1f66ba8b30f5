/*
 * Posts propArr, which ToFormData serializes to JSON text; when left null it is sent as an empty
 * string.
 */
using System.Collections;
using UnityEngine;

public class RQOrderBuyItem : RQOrderBase
{
    public ArrayList propArr; // 购买的道具列表
    
    public RQOrderBuyItem()
	{
        m_strAction = "PlayerShopAction/buyRoleUpMaterial/";
	}

    public RQOrderBuyItem(ArrayList code):this()
    {
        propArr = code;
    }
}
