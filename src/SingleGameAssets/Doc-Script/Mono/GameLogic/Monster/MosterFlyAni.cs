/*
 * Moves a thrown block or attachment image from the monster to a target block and applies the
 * monster's skill there on arrival. StartFly raises the battle logic's isMonsterThrowing flag and
 * MoveOver lowers it. MoveOver also counts down the battle monster's pending skills and ends the
 * skill phase once skillOver is set and the count reaches zero, then destroys the projectile.
 */
using UnityEngine;
using WelroTro.Data.Customs;

public class MosterFlyAni : MoveAni {
    public SkeletonAnimation skeletion;
    public SkeletonAnimation skelenation;
    public enum MOSTER_FLY_TYPE
    {
        BLOCK,
        ATTACHMENT    
    }
    public MOSTER_FLY_TYPE flyType = MOSTER_FLY_TYPE.BLOCK;
    public SpriteRenderer showTrans;
    public Transform blockAttachmentPrefabs;
    public BlockAttachmentData blockAttachmentData;
    public BlockData blockData;
    public BattleMoster battleMoster;
    public Block block;
    public BattleMosterData battleMosterData;
    bool isfly = true;
	// Use this for initialization
	void Start () {
        InitMove();
	}
    /// <summary>
    /// 装饰的图片现实的名子
    /// </summary>
    /// <param name="name"></param>
    public void InitFlySpr (string name) {
        // Three named sprites are swapped for their selected variants before loading from the
        // Blocks set.
        if (name == "粘液_1")
        {
            name = "粘液_1_sel";
        }
        if (name == "粘液_2")
        {
            name = "粘液_2_sel";
        }
        if (name == "粘液_3")
        {
            name = "粘液_3_Sel";
        }
        showTrans.sprite = WelroTro.WelrotroSprite.LoadSprite(name, "Blocks");
	}
	/// <summary>
    /// 开始飞
	/// </summary>
    public void StartFly()
    {
        isfly = true;
        BlockManager.GetBlockManager().battleLogic.isMonsterThrowing = true;
    }
	// Update is called once per frame
    void Update()
    {
        if (isfly)
        {
            Move();
        }
    }
    /// <summary>
    /// 开始做移动
    /// </summary>
    public void Move()
    {
        float deltaTime = Time.deltaTime;
        Vector3 curPos = transform.localPosition;
        // Distance left to the target on each axis, checked against this frame's step.
        float moveX2 = curPos.x - targetPos.x;
        float moveY2 = curPos.y - targetPos.y;
        // Arrives when either axis would pass the target this frame, snapping exactly onto
        // targetPos.
        if (Mathf.Abs(deltaTime * moveX) > Mathf.Abs(moveX2)  || Mathf.Abs(deltaTime* moveY) > Mathf.Abs(moveY2))
        {
            transform.localPosition = targetPos;
            MoveOver();
            return;
        }
        transform.localPosition = new Vector3(curPos.x  + deltaTime * moveX, curPos.y + deltaTime * moveY, curPos.z);


    }
    /// <summary>
    /// 移动完成
    /// </summary>
    public void MoveOver()
    {
        isfly = false;
        // ATTACHMENT builds a new attachment from the prefab and adds it to the block; BLOCK
        // replaces the block's data and refreshes its images.
        if (flyType == MOSTER_FLY_TYPE.ATTACHMENT)
        {
            Transform obj = Instantiate(blockAttachmentPrefabs) as Transform;
            BlockAttachment script = obj.GetComponent<BlockAttachment>();
            script.SetAttachmentData(blockAttachmentData,true);
            block.AddAttachment(script);
        }
        if (flyType == MOSTER_FLY_TYPE.BLOCK)
        {
            block.blockData = blockData;
            blockData.CheckData(block, block.blockManager);
            block.ShowRootImage();
            block.ChangeShow();
        }
           
        battleMosterData.ReloadMosterText();
        battleMoster.mosterSkillNum--;
        // MonsterSkillOver runs only when skillOver is set and this was the last pending throw,
        // e.g. with three pending only the third arrival ends the skill.
        if (battleMoster.skillOver && battleMoster.mosterSkillNum  == 0)
        {
            battleMoster.MonsterSkillOver();
            battleMoster.skillOver = false;
        }
        BlockManager.GetBlockManager().battleLogic.isMonsterThrowing = false;
        Destroy(transform.gameObject);
    }
}
