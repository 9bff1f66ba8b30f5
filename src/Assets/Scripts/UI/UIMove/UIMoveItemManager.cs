/*
 * Plays a burst of item icons flying from one UI element to another. CreateItemMove loads the
 * manager prefab from Resources and calls SetMoveItemInfo, which picks the sprite, derives the
 * scales and sizes the waves. Update creates waves until createWaveMax is reached; each item in a
 * wave is a copy of moveItem that flies from near the root to the target. ItemMoveOver counts
 * arrivals: the first one starts a Spine animation at the target, and each arrived item is hidden.
 * Once every created item has arrived, the manager destroys itself and its child items.
 */
using System.Collections.Generic;
using WelroTro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
/// <summary>
/// UI的Item移动管理，分级控制，按波发射，可自定义间距发射，发射角度，目标位置，最后升级
/// </summary>
public class UIMoveItemManager : MonoBehaviour
{
    Sprite itemSprite;
    Transform rootTransform;                                            //传入这个位置相关的label A  root node
    Transform targetTransform;                                             //传入这个位置相关的label B  
    /// <summary>
    /// move info
    /// </summary>
    Vector3 rootPosition;                                               //这个位置为相关的label A  root transform pos
    Vector3 targetPosition;                                             //这个位置为相关的label B  target transform pos
    float rootScale;
    float distanceScale;
    float moveTotalTime;
    int itemNumber;
    /// <summary>
    /// This is a field, not a local. CreateOneMoveItem flips its sign whenever the random angle
    /// exceeds π, so the flips add up across items.
    /// </summary>
    int itemScaleSide = 1;

    Vector3 p1Position;
    Vector3 p2Position;

    float itemCraeteAngle;
    
    float itemCraeteRadius;
    float itemMoveUpX;
    float itemMoveUpY;


    Vector3 moveRootPosition;
    Vector3 moveTargetPosition;
    int createWaveIndex;
    int createWaveMax = 6;
    static int createWaveMaxDefalut = 6;


    int moveOverItemNumber;


    float creatMoveTime;
    float creatMoveTimeMax = creatMoveTimeMaxDefault;
    /// <summary>
    /// This private field is never assigned in this class, so it is 0. That makes creatMoveTimeMax
    /// 0, and one wave is created every frame.
    /// </summary>
    static float creatMoveTimeMaxDefault;

    
    IList<UIMoveItem> moveItems;

    int stepSceondMoveItemNumber;

    int animationStep = -1;
    public Sprite[] itemMoveSprites;
	public OneTimeSpineAni animationPrefab;
    public UIMoveItem moveItem;

    /// <summary>
    /// 帮助类，创建动画用
    /// rootTransform_ : 父节点的位置
    /// targetTransform_: 目标的位置 
    /// prefabObj : 播放UI动画的预制体（需要进行挂载UIMove管理脚本）
    /// parentTransform_ : 播放UI动画的父object ，此动画会挂载这个父亲下面，用来调整层级，将来得需要自己管理父亲transform
    /// itemIconName_ : item的名字
    /// itemNumber_ : 播放UI动画的次数
    /// </summary>
    public static void CreateItemMove (Transform rootTransform_,
                                       Transform targetTransform_,
                                       Transform parentTransform_, 
	                                   string itemIconName_ , 
	                                   int itemNumber_)
	{
        // The instantiated prefab must carry a UIMoveItemManager, because SetMoveItemInfo is
        // called on it directly. The flight time is fixed at 1 second.
        GameObject prefabObj = Resources.Load ("Prefabs/ItemMove/UIItemMoveManager") as GameObject;
        GameObject wanneryou = GameObject.Instantiate (prefabObj) as GameObject;
        UIMoveItemManager moveManager = wanneryou.GetComponent<UIMoveItemManager>();

        moveManager.SetMoveItemInfo(rootTransform_, targetTransform_, parentTransform_,1f, itemIconName_, itemNumber_);
	}

    public void SetMoveItemInfo (Transform rootTransform_, Transform targetTransform_, Transform parentTransform_,
		float moveTotalTime_,  string itemIconName_ , int itemNumber_)
    {
        transform.SetParent(parentTransform_);
        transform.localScale = Vector3.one;
        // The start scale is the target's y scale times a random value from 1 to 1.5.
        // distanceScale makes the scale reach 0.78 of the target's when an item reaches the
        // target's height. Example: target scale 1 and a random 1.25 give rootScale 1.25 and
        // distanceScale -0.47.
        rootScale = targetTransform_.localScale.y * UnityEngine.Random.Range(1f, 1.5f);
        distanceScale = targetTransform_.localScale.y * 0.78f - rootScale;
        // Props_Icon_Hoodle uses the first entry of itemMoveSprites, so that array must not be
        // empty. The two diamond names share the Diamonds1 sprite.
        if (itemIconName_ == "Props_Icon_Hoodle")
        {
            itemSprite = itemMoveSprites[0];
        }
        else if(itemIconName_ == "Shops_Icon_Diamonds2" || itemIconName_ == "Shops_Icon_Diamonds3")
        {
            itemSprite = WelrotroSprite.LoadSprite("Texture/PropIcon/Shops_Icon_Diamonds1");
        }
        else 
        {
            itemSprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + itemIconName_);
        }
        rootTransform = rootTransform_;
        targetTransform = targetTransform_;
        rootPosition = rootTransform.position;
        targetPosition = targetTransform.position;
        moveTotalTime = moveTotalTime_;
        itemNumber = itemNumber_;
		InitMoveWaveData ();
    }


    /// <summary>
    /// init
    /// </summary>
    public void InitMoveWaveData()
    {
        animationStep = 0;
        createWaveIndex = 0;
        // Both values scale with itemNumber, which sizes the burst rather than counting items.
        // itemNumber 60 gives factor 1 and 6 waves. 660 gives factor 2 and 12 waves. 0 gives 0.9,
        // so 5.4, cut to 5 waves.
        creatMoveTimeMax = creatMoveTimeMaxDefault / ((itemNumber + 540) / 600f);
        createWaveMax = (int)(createWaveMaxDefalut * ((itemNumber + 540) / 600f));
        moveItems = new List<UIMoveItem>();
    }

    /// <summary>
    /// create UI item
    /// </summary>
    /// <returns></returns>
    public UIMoveItem CreateOneMoveItem()
    {
        GameObject moveObject = Instantiate(moveItem.gameObject) as GameObject;
        moveObject.SetActive(true);
        UIMoveItem moveScript = moveObject.GetComponent<UIMoveItem>();

        

        // The control point lies up to 1.5 units left or right of the root and 1.5 to 2 units
        // below it, so items dip before rising. Both control points are the same.
        p1Position = rootPosition + new Vector3(UnityEngine.Random.Range(-1.5f, 1.5f), UnityEngine.Random.Range(-1.5f, -2f), 0);      //item begin control
        p2Position = p1Position;

        itemCraeteAngle = UnityEngine.Random.Range(0f, Mathf.PI * 2);
        itemCraeteRadius = UnityEngine.Random.Range(0.1f, 0.3f);
        // The start point is on a circle of radius 0.1 to 0.3 around the root. Because sin feeds
        // x, angles above π start left of the root.
        moveRootPosition = rootPosition + new Vector3(Mathf.Sin(itemCraeteAngle) * itemCraeteRadius, Mathf.Cos(itemCraeteAngle) * itemCraeteRadius,0);       ///update item begin position
        if (itemCraeteAngle > Mathf.PI)
        {
            itemScaleSide = -itemScaleSide;
        }
        // Passing this transform as the parent makes each item a child of the manager, so
        // destroying the manager removes the items too.
        moveScript.SetMoveItemInfo(itemScaleSide, p1Position, p2Position, moveRootPosition, targetPosition, rootScale, distanceScale, transform, moveTotalTime, itemSprite, ItemMoveOver);          //UI move Item 对象初始化
        return moveScript;
    }

    /// <summary>
    /// item item next step creation
    /// </summary>
    /// <param name="moveScript"></param>
    public void MoveItemStepSecond(UIMoveItem moveScript)
    {
        p1Position = moveScript.transform.position;
        p2Position = p1Position;
        moveScript.SetMoveItemInfo(moveScript.itemScaleSide, p1Position, p2Position, moveScript.transform.position, targetPosition, moveScript.transform.localScale.y,
            (targetTransform.localScale - moveScript.transform.localScale).y, transform, moveTotalTime, itemSprite, ItemMoveOver);
    }

    /// <summary>
    /// Update.一般用来判断创建UI物体，和波Item物体创建
    /// </summary>
    void Update()
    {
        if (createWaveIndex < createWaveMax && animationStep == 0)
        {
            creatMoveTime += Time.deltaTime;
            if (creatMoveTime >= creatMoveTimeMax)
            {
                creatMoveTime = 0;
                CreateOneWave();
                createWaveIndex++;
            }
        }
        else
        {
            if (animationStep == 1 && stepSceondMoveItemNumber < moveItems.Count)
            {
                creatMoveTime += Time.deltaTime;
                if (creatMoveTime >= creatMoveTimeMax)
                {
                    creatMoveTime = 0;
                    MoveOneWave();
                }
            }
        }
    }
    void CreateOneWave()
    {
        moveItems.Add(CreateOneMoveItem());            //每次

        // Random.Range with ints excludes the upper bound and returns 0 to 4, so one wave in five
        // adds a second item.
        if (UnityEngine.Random.Range(0, 5) == 0)        //发射的波初始发射的数量，5分之一概率生成2个
        {
            moveItems.Add(CreateOneMoveItem());
        }
    }


    void MoveOneWave()
    {
        MoveItemStepSecond(moveItems[stepSceondMoveItemNumber++]);
        if(UnityEngine.Random.Range(0,5) == 0 && stepSceondMoveItemNumber < moveItems.Count)
        {
            MoveItemStepSecond(moveItems[stepSceondMoveItemNumber++]);
        }
    }


    //UI Item飞过一个回调，用来删除管理类
    public void ItemMoveOver(UIMoveBase moveObject)
    {
        moveOverItemNumber++;
        if (moveOverItemNumber == 1 && animationStep == 0)
        {
            AddMoveOverAnimation();
        }
        if (animationStep == 0)
        {
            moveObject.gameObject.SetActive(false);
        }
        if (moveOverItemNumber == moveItems.Count && animationStep == 0)
        {
            // The counters are reset for a second phase, but Destroy removes the manager and its
            // child items at the end of this frame.
            moveOverItemNumber = 0;
            animationStep = 1;
            stepSceondMoveItemNumber = 0;
            Destroy(gameObject);
        }
        else if (moveOverItemNumber == moveItems.Count && animationStep == 1)
        {
            Destroy(gameObject);
        }
    }

    public void AddMoveOverAnimation()
    {
		OneTimeSpineAni animationObject = Instantiate(animationPrefab) as OneTimeSpineAni;
        // The animation is parented to the manager's parent, not the manager, so it survives when
        // the manager destroys itself.
        animationObject.transform.SetParent(transform.parent);
        animationObject.transform.position = targetTransform.position;
        animationObject.transform.localScale = new Vector3(100, 100, 100);
        SkeletonAnimation skeletonAnimation = animationObject.GetComponent<SkeletonAnimation>();
        if (skeletonAnimation != null)
        {
            skeletonAnimation.renderer.sortingOrder = 2;
        }
        animationObject.PlayerAnimation("goumaijiemian");
    }
}
