/*
 * Posts propArr to buyBeforFightProp as JSON text via ToFormData, as RQOrderBuyItem does.
 */
using System.Collections;

public class RQOrderBattlePre : RQOrderBase
{
    public ArrayList propArr; // 购买的道具列表
    
    public RQOrderBattlePre()
	{
        m_strAction = "PlayerShopAction/buyBeforFightProp/";
	}

    public RQOrderBattlePre(ArrayList code):this()
    {
        propArr = code;
    }
}
