/*
 * Builds the energy-claim activity panel. Init asks the PHP service for the activity's data. When
 * that reply arrives, GetAddEnergyCallBack finds the add-energy entry in the shared
 * ActivityDataList, sets the title and picks a layout parent by item count. It then spawns one
 * EnergyItem row per entry through InitItem. Each row reaches back through SetRedTag, which
 * forwards its state to whoever subscribed to RedTagEventCallback.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ActivityAddEnergy : MonoBehaviour {




    public delegate void ActivityRedTagEvent(int state);

    /// <summary>
    /// 滚动容器的transform
    /// </summary>
    public Transform itemParent;
    public Transform itemParent1;
    public Transform itemParent2;

    /// <summary>
    /// 标题
    /// </summary>
    public Text title;

    public Transform Grid;


    public GameObject[] energyItem;

    public ActivityRedTagEvent RedTagEventCallback;//活动红点状态回调

    void Start()
    {

    }

    void Update()
    {

    }

    public void Init(ActivityAddEnergyData data)
    {
        // The panel is filled only later, in GetAddEnergyCallBack. This call does not show the
        // loading indicator, although the callback ends it.
        LinesGameHttpByPhp.GetInstance().GetAddEnergyByPHP(GetAddEnergyCallBack,data.Activity_ID);
    }

    public void GetAddEnergyCallBack(bool isSuc)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuc)
        {

            ActivityData data = null;

            // Stops at the first entry whose type is add-energy.
            for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
            {
                data = ActivityDataList.GetInstance().ActivityList[i];
                if (data.Activity_Type == ActivityData.ActivityType.Type_AddEnergy)
                {
                    break;
                }
            }
            if (data != null)
            {
                ActivityAddEnergyData energyData = (ActivityAddEnergyData)data;
                title.text = energyData.title;
                // One item goes under itemParent1, two go under itemParent2, and any other count
                // goes under itemParent.
                Transform parent = itemParent;
                if(energyData.ItemDtaList!=null)
                {
                    if(energyData.ItemDtaList.Count==1)
                    {
                        parent = itemParent1;
                    }
                    else if (energyData.ItemDtaList.Count==2)
                    {
                        parent = itemParent2;
                    }
                    else
                    {
                        parent = itemParent;
                    }
                }
                for (int i = 0; i < energyData.ItemDtaList.Count; i++)
                {
                    EnergyItemData edata = energyData.ItemDtaList[i];
                    InitItem(edata, energyData.Activity_ID, parent);
                }
                // The height is always set on itemParent, whichever parent received the rows:
                // (cell height + vertical spacing) × item count. For example, cell 120, spacing 10
                // and 5 items give 650. The width is kept.
                GridLayoutGroup grid = itemParent.GetComponent<GridLayoutGroup>();
                float x = itemParent.GetComponent<RectTransform>().sizeDelta.x;
                int count = energyData.ItemDtaList.Count;
                float y = (grid.cellSize.y + grid.spacing.y) * count;
                itemParent.GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);

            }

       

           
            
           
        }
    }

    /// <summary>
    /// Called by spawned EnergyItem rows. The state is passed through unchanged, and it is dropped
    /// when nobody has subscribed.
    /// </summary>
    public void SetRedTag(int state)
    {
        //活动红点通知
        if (RedTagEventCallback != null)
        {
            RedTagEventCallback.Invoke(state);
        }
    }
    public void InitItem(EnergyItemData item,int aid,Transform parent)
    {
        GameObject itemGO = null;
        // color is used directly as an index into energyItem. With four prefabs, color 3 picks
        // energyItem[3], while any color at or past the array length falls back to energyItem[0].
        if(item.color+1<=energyItem.Length)
        {
            itemGO = Instantiate(energyItem[item.color]) as GameObject;
        }
        else
        {
            itemGO = Instantiate(energyItem[0]) as GameObject;
        }
       
        // Local position, scale and rotation are reset after parenting, so the prefab's own
        // transform values do not carry over under the new parent.
        itemGO.transform.parent = parent;
        itemGO.transform.localScale = Vector3.one;
        itemGO.transform.localPosition = Vector3.zero;
        itemGO.transform.localEulerAngles = Vector3.zero;
        EnergyItem eitem = itemGO.gameObject.GetComponent<EnergyItem>();
        eitem.Init(item, aid);
    }


      

       
}
