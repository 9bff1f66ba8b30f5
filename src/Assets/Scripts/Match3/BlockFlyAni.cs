/*
 * Drives one flying block sprite in battle. On Start it follows a Bezier path; whenever isfly is
 * set, it steps along an accelerated path toward targetPos each frame instead. On arrival it acts
 * on flyState. DELE and ATTACK call battlePet.AttackMostor with true and destroy the object. LEFT
 * and RIGHT call it with false, play a side flip and destroy after half a second. WAIT hides the
 * sprite and keeps the object; it joins the pet's attack queue, swapping to a heart sprite.
 * BattlePetData.StartAttack later relaunches queued objects by setting targetPos, calling InitMove
 * and starting the delayed coroutine.
 */
using UnityEngine;
using System.Collections;
using WelroTro;

public class BlockFlyAni : MoveAni
{
    /// <summary>
    /// WAIT is the only state whose arrival keeps the object alive, so that it can be relaunched
    /// later.
    /// </summary>
    public enum FLY_STATE { DELE, WAIT, LEFT, RIGHT, ATTACK };
    public SpriteRenderer flySpr;
    public Transform flySprTransform;
    public BattlePet battlePet;
    public BattlePetData battlePetData; //飞翔期间的宠物绑定数据
    public BlockData.BlockCategory category;
    public int AttackValue;
    public bool isfly;
    public bool attackFlop; //某些技能将宠物的属性翻转
    public FLY_STATE flyState = FLY_STATE.DELE;
    public GameObject particleSys;
    public bool XComplete;
    public bool YComplete;

    [HideInInspector]
    public Transform p1; //P1 P2是描述方块道路的控制点
    [HideInInspector]
    public Transform p2;
    /// <summary>
    /// Used by AddFlyToAttackList to pick the heart sprite when the block joins the attack queue.
    /// </summary>
    private BlockData.BlockCategory blockCategory; //变换成爱心的方块属性

    private bool isRightChange = false; //是否变成送出去的红心

    /// <summary>
    /// Invoked at most once: both destroy paths call it and then null it.
    /// </summary>
    public System.Action clearAttacListCallBack; //清空攻击队列

    /// <summary>
    /// Current velocity per axis, integrated every frame from the accelerations moveX and moveY.
    /// </summary>
    private float lastMoveX;
    private float lastMoveY;

    public int blockPosition_Y { get; set; } //每个方块的纵坐标

    public void setBlockProperty(BlockData.BlockCategory _category, int _AttackValue, int _blockPosition_Y)
    {
        category = _category;
        AttackValue = _AttackValue;
        blockPosition_Y = _blockPosition_Y;
    }

    


    /// <summary>
    /// The Bezier flight is started as soon as the object becomes active; particleSys is switched
    /// on at the same time.
    /// </summary>
    void Start()
    {
        MoveGameObjectToTarget();
        particleSys.SetActive(true);
    }

    public void MoveGameObjectToTarget()
    {
        // This reduces to -targetPos.x / 9 and is used as the x of both control points: a target x
        // of 1.8 gives -0.2.
        float moveX = (transform.localPosition.x - (targetPos.x +transform.localPosition.x)) / 9.0f;
        // The depth is forced to 0.5 before the control points and the Bezier move use it.
        targetPos.z = 0.5f;
        if (moveX == 0)
        {
            // A zero offset is replaced with a random one between -0.25 and 0.25.
            moveX = Random.Range(0, 0.5f) - 0.25f;
        }
        float moveY = targetPos.y - transform.localPosition.y;
        // p1 sits halfway up the vertical distance and p2 at the target height, so the curve bends
        // sideways and then settles onto the target.
        p1.localPosition = new Vector3(moveX, transform.localPosition.y + moveY / 2, targetPos.z);
        p2.localPosition = new Vector3(moveX, targetPos.y,targetPos.z);

        int tmpInt = blockPosition_Y;
        float speed = 0.4f;
        if (BattleItemLogic.GetInstance().IsUsingFireCracker)
        {
            if (tmpInt == 0 || tmpInt == 1)
            {
                speed = 0.45f;
            }
            else if (tmpInt == 5 || tmpInt == 6)
            {
                speed = 0.4f;
            }
        }
        speed = LinesDefine.BLOCK_FLYTIME_TOCHARACTER;

        // StartBlockFlayOver is handed over as the completion callback of the Bezier move.
        BSBezierMove.MoveGameObject(gameObject, targetPos, speed, p1.localPosition, p2.localPosition, new BSBezierMove.BSActionOverCallBack(StartBlockFlayOver));
    }

    void Update()
    {
        if (isfly)
        {
            Move();
        }
    }

    /// <summary>
    /// With _isRightChange the heart sprite for the category is loaded; otherwise the source
    /// renderer's sprite is copied.
    /// </summary>
    public void InitFlySpr(SpriteRenderer spriteRender,BlockData.BlockCategory _blockCategory,bool _isRightChange)
    {
        if (_isRightChange)
        {
            CreateLoveHeartTransform(_blockCategory);
        }
        else
        {
            flySpr.sprite = spriteRender.sprite;
        }
        blockCategory = _blockCategory;
        isRightChange = _isRightChange;
    }

    public void StartFly()
    {
        isfly = true;
        transform.GetComponent<BlockFlyAni>().flySpr.gameObject.SetActive(true);
    }


    public void MoveDelete()
    {
    }

    public float delTime;
    public void StartIEnumerator(float time)
    {
        StartCoroutine(StartAttack(time));
    }


   

    /// <summary>
    /// After the delay it plays the fly-out sound, shows the sprite and sets isfly, so Update
    /// starts calling Move.
    /// </summary>
    IEnumerator StartAttack(float time)
    {
        yield return new WaitForSeconds(time);
        WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Flyout");
        transform.GetComponent<BlockFlyAni>().flySpr.gameObject.SetActive(true);
        isfly = true;
    }

    /// <summary>
    /// The x velocity starts at 1 toward the target, and the accelerations make the path reach the
    /// target at t = speed. With dx 2 and speed 0.5, moveX = (2 - 0.5) * 2 / 0.25 = 12, and 1*0.5 +
    /// 12*0.25/2 = 2. The y velocity starts at 0.
    /// </summary>
    public void InitMove()
    {
        lastMoveX  = Mathf.Sign(targetPos.x - transform.localPosition.x);
        lastMoveY = 0;
        moveX =(targetPos.x - transform.localPosition.x - lastMoveX * speed) * 2 / (speed * speed);
        moveY = (targetPos.y - transform.localPosition.y) * 2 / (speed * speed);
    }
    public void Move()
    {
        delTime = Time.deltaTime;
		Vector3 beforeMovePos = this.transform.localPosition;
		float changX = beforeMovePos.x - targetPos.x;
		float changY = beforeMovePos.y - targetPos.y;
		// Velocity is updated before it is used for the position step.
		lastMoveX = delTime * moveX + lastMoveX;
		lastMoveY = delTime * moveY + lastMoveY;
        Vector3 nextPos = new Vector3(beforeMovePos.x + lastMoveX * delTime, beforeMovePos.y + lastMoveY * delTime, beforeMovePos.z);
		// The x axis snaps to the target when the step would reach or pass it, when velocity
		// points away from it, or when it is already there or stopped. Zeroing velocity and
		// acceleration keeps it fixed for the rest of the flight.
		if(Mathf.Abs(delTime * lastMoveX) >= Mathf.Abs(changX) || changX * lastMoveX > 0 || changX == 0 ||lastMoveX ==0)
		{
            nextPos.x = targetPos.x;
			lastMoveX = 0;
			moveX = 0;
            XComplete = true;
		}
		if(Mathf.Abs(delTime * lastMoveY) >= Mathf.Abs(changY) || changY * lastMoveY > 0 || changY == 0 || lastMoveY ==0)
		{
            nextPos.y = targetPos.y;
			lastMoveY = 0;
			moveY = 0;
            YComplete = true;
		}


        // A WAIT block joins the attack queue on its first moving frame, not on arrival; hasAdd
        // keeps it from being added twice.
        if (flyState == FLY_STATE.WAIT && !hasAdd)
        {
            AddFlyToAttackList();
            hasAdd = true;
        }

        // Arrival needs both axes on the target; until then only the position is advanced.
        if (nextPos.x == targetPos.x && nextPos.y == targetPos.y)
        {
            transform.localPosition = targetPos;
            if (flyState == FLY_STATE.DELE)
            {
                isfly = false;
                // The coroutine is started by name, so renaming DelayDestroyMySelf would break
                // this call.
                StartCoroutine("DelayDestroyMySelf");
            }
            if (flyState == FLY_STATE.WAIT)
            {
                isfly = false;
                petWait();
            }

            if (flyState == FLY_STATE.ATTACK)
            {
                DestroyMySelf();
            }

            if (flyState == FLY_STATE.LEFT)
            {
                isfly = false;
                // The report passes false here, and DeleMySelf is also given false, so
                // AttackMostor is not called a second time on destruction.
                battlePet.AttackMostor(AttackValue, category,false);
                StartCoroutine(DeleMySelf(0.5f, false));
                // Requires a child named FlySpr with an Animator that has the attackFlogLeft and
                // attackFlogRight parameters.
                Animator anim = transform.FindChild("FlySpr").GetComponent<Animator>();
                anim.SetBool("attackFlogLeft", true);
            }
            if (flyState == FLY_STATE.RIGHT)
            {
                isfly = false;
                battlePet.AttackMostor(AttackValue, category,false);
                StartCoroutine(DeleMySelf(0.5f, false));
                Animator anim = transform.FindChild("FlySpr").GetComponent<Animator>();
                anim.SetBool("attackFlogRight", true);
            }
        }
        else
        {
            transform.localPosition = nextPos;
        }
    }

    IEnumerator DeleMySelf(float time, bool attack = true)
    {
        yield return new WaitForSeconds(time);
        DestroyMySelf(attack);
    }



    /// <summary>
    /// Bezier completion callback that runs one pass of the same arrival logic as Move. When the
    /// target is not yet reached it does not write the new position back, so only velocities and
    /// WAIT queueing change.
    /// </summary>
    public void StartBlockFlayOver()
    {
        delTime = Time.deltaTime;
        Vector3 beforeMovePos = this.transform.localPosition;//改卫移动后的位置
        float changX = beforeMovePos.x - targetPos.x;
        float changY = beforeMovePos.y - targetPos.y;

        lastMoveX = delTime * moveX + lastMoveX;
        lastMoveY = delTime * moveY + lastMoveY;

        Vector3 nextPos = new Vector3(beforeMovePos.x + lastMoveX * delTime, beforeMovePos.y + lastMoveY * delTime, beforeMovePos.z);
        if (Mathf.Abs(delTime * lastMoveX) >= Mathf.Abs(changX) || changX * lastMoveX > 0 || changX == 0 || lastMoveX == 0)
        {
            nextPos.x = targetPos.x;
            lastMoveX = 0;
            moveX = 0;
            XComplete = true;
        }
        if (Mathf.Abs(delTime * lastMoveY) >= Mathf.Abs(changY) || changY * lastMoveY > 0 || changY == 0 || lastMoveY == 0)
        {
            nextPos.y = targetPos.y;
            lastMoveY = 0;
            moveY = 0;
            YComplete = true;
        }


        if (flyState == FLY_STATE.WAIT && !hasAdd)
        {
            AddFlyToAttackList();
            hasAdd = true;
        }

        if (nextPos.x == targetPos.x && nextPos.y == targetPos.y)
        {
            transform.localPosition = targetPos;
            if (flyState == FLY_STATE.DELE)
            {
                isfly = false;
                StartCoroutine("DelayDestroyMySelf");
            }
            if (flyState == FLY_STATE.WAIT)
            {
                isfly = false;
                petWait();
            }

            if (flyState == FLY_STATE.ATTACK)
            {
                DestroyMySelf();
            }

            if (flyState == FLY_STATE.LEFT)
            {
                isfly = false;
                battlePet.AttackMostor(AttackValue, category, false);
                StartCoroutine(DeleMySelf(0.5f, false));
                Animator anim = transform.FindChild("FlySpr").GetComponent<Animator>();
                anim.SetBool("attackFlogLeft", true);
                
            }
            if (flyState == FLY_STATE.RIGHT)
            {
                isfly = false;
                battlePet.AttackMostor(AttackValue, category, false);
                StartCoroutine(DeleMySelf(0.5f, false));
                Animator anim = transform.FindChild("FlySpr").GetComponent<Animator>();
                anim.SetBool("attackFlogRight", true);
            }
        }
    }


    bool hasAdd = false;
    /// <summary>
    /// Swaps to the heart sprite for blockCategory and adds this transform to the bound pet's
    /// queue; battlePetData must be set by then.
    /// </summary>
    void AddFlyToAttackList()
    {
        CreateLoveHeartTransform(blockCategory);
        battlePetData.AddAttackList(transform);
    }

    /// <summary>
    /// Only the sprite is hidden; the object stays in the pet's attack queue for relaunch.
    /// </summary>
    void petWait()
    {
        transform.GetComponent<BlockFlyAni>().flySpr.gameObject.SetActive(false);
    }


    IEnumerator PetStartAttack(float time)
    {
        yield return new WaitForSeconds(time);

        battlePetData.AttackMoster();
        battlePet.flyList.Clear();
    }




    /// <summary>
    /// 消灭自己
    /// </summary>
    void DestroyMySelf(bool attack=true)
    {
        // The attack report is skipped on the LEFT and RIGHT path, which has already reported on
        // arrival.
        if (attack)
        {
            battlePet.AttackMostor(AttackValue, category,true);
        }
        if (clearAttacListCallBack != null) //清空攻击队列
        {
            clearAttacListCallBack();
            clearAttacListCallBack = null;
        }
      
        GameObject.Destroy(transform.gameObject);
    }


    /// <summary>
    /// Maps each of the five colour categories to its heart sprite in the Blocks set.
    /// </summary>
    public void CreateLoveHeartTransform(BlockData.BlockCategory _blockCategory)
    {
        string fly = string.Empty;
        switch (_blockCategory)
        {
            case BlockData.BlockCategory.BlockPurple:
                fly = "Purple_Heart";
                break;
            case BlockData.BlockCategory.BlockRed:
                fly = "Red_Heart";
                break;
            case BlockData.BlockCategory.BlockGreen:
                fly = "Green_Heart";
                break;
            case BlockData.BlockCategory.BlockBlue:
                fly = "Blue_Heart";
                break;
            case BlockData.BlockCategory.BlockYellow:
                fly = "Yellow_Heart";
                break;

        }
        flySpr.sprite = WelroTro.WelrotroSprite.LoadSprite(fly, "Blocks");
    }

    /// <summary>
    /// Reports with true and runs the clear callback at once, then destroys the object 0.05 seconds
    /// later.
    /// </summary>
    IEnumerator DelayDestroyMySelf()
    {
        battlePet.AttackMostor(AttackValue, category,true);

        if (clearAttacListCallBack != null) //清空攻击队列
        {
            clearAttacListCallBack();
            clearAttacListCallBack = null;
        }
        yield return new WaitForSeconds(0.05f);
        GameObject.Destroy(transform.gameObject);
    }
}
