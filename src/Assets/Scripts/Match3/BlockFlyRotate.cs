/*
 * A flying block that starts moving by itself: Start computes the accelerations and sets isfly,
 * and Update then advances it each frame to targetPos. Attack value and category are read from the
 * linked Block. On arrival it branches on flyState like BlockFlyAni, with one difference. A WAIT
 * block is destroyed, reporting to battlePet, once the bound pet has already attacked; otherwise
 * it is only hidden.
 */
using UnityEngine;
using System.Collections;
using WelroTro;

public class BlockFlyRotate : MoveAni
{
    public enum FLY_STATE { DELE, WAIT, LEFT, RIGHT, ATTACK };
    public SpriteRenderer flySpr;
    public BattlePet battlePet;
    public BattlePetData battlePetData; //飞翔期间的宠物绑定数据
    public Block block;
    public bool isfly;
    public bool attackFlop; //某些技能将宠物的属性翻转
    public FLY_STATE flyState = FLY_STATE.DELE;
    public GameObject particleSys;
    public bool XComplete;
    public bool YComplete;
    private float lastMoveX;
    private float lastMoveY;
    void Start()
    {
        InitMove();
        isfly = true;
        particleSys.SetActive(true);
    }
    void Update()
    {
        if (isfly)
        {
            Move();
        }
    }

    public void InitFlySpr(SpriteRenderer spriteRender)
    {
        flySpr.sprite = spriteRender.sprite;
    }

    public void StartFly()
    {
        isfly = true;
        flySpr.gameObject.SetActive(true);
    }


    public void MoveDelete()
    {
    }


    public void StartIEnumerator(float time)
    {
        StartCoroutine(StartAttack(time));
    }




    IEnumerator StartAttack(float time)
    {
        yield return new WaitForSeconds(time);
        flySpr.gameObject.SetActive(true);
        isfly = true;
    }

    public void InitMove()
    {
        // The x velocity starts at 15 away from the target, and the acceleration pulls it back to
        // arrive at t = speed. With dx 2 and speed 0.5: moveX = (2 + 7.5) * 8 = 76, and -7.5 +
        // 76*0.125 = 2.
        lastMoveX = -Mathf.Sign(targetPos.x - transform.localPosition.x) * 15;
        lastMoveY =0;
        moveX =  (targetPos.x - transform.localPosition.x - lastMoveX * speed) * 2 / (speed * speed);
        moveY = (targetPos.y - transform.localPosition.y) * 2/ (speed * speed);
    }

    public void Move()
    {
        float delTime = Time.deltaTime;
		Vector3 beforeMovePos = this.transform.localPosition;
		float changX = beforeMovePos.x - targetPos.x;
		float changY = beforeMovePos.y - targetPos.y;
		
		lastMoveX = delTime * moveX + lastMoveX;
		lastMoveY = delTime * moveY + lastMoveY;
        Vector3 nextPos = new Vector3(beforeMovePos.x + lastMoveX * delTime, beforeMovePos.y + lastMoveY * delTime, beforeMovePos.z);
		// Unlike BlockFlyAni there is no moving-away test, which would snap x at once because the
		// flight starts moving away; only reaching or passing the target, or being on it, snaps
		// the axis.
		if(Mathf.Abs(delTime * lastMoveX) >= Mathf.Abs(changX) || changX == 0)
		{
            nextPos.x = targetPos.x;
			lastMoveX = 0;
			moveX = 0;
            XComplete = true;
		}
		if(Mathf.Abs(delTime * lastMoveY) >= Mathf.Abs(changY) ||  changY == 0)
		{
            nextPos.y = targetPos.y;
			lastMoveY = 0;
			moveY = 0;
            YComplete = true;
		}

        // Arrival needs both axes on the target.
        if (nextPos.x==targetPos.x && nextPos.y == targetPos.y)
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
                // Value and category come from the linked Block at arrival time, so block must
                // still be assigned here.
                battlePet.AttackMostor(block.AttackValue, block.blockData.category, false);
                StartCoroutine(DeleMySelf(0.5f, false));
                Animator anim = transform.FindChild("FlySpr").GetComponent<Animator>();
                anim.SetBool("attackFlogLeft", true);
            }
            if (flyState == FLY_STATE.RIGHT)
            {
                isfly = false;
                battlePet.AttackMostor(block.AttackValue, block.blockData.category, false);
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
    /// 宠物技能等待
    /// </summary>
    void petWait()
    {
        // Without bound pet data nothing happens and the sprite stays visible.
        if (battlePetData == null)
        {
            return;
        }
        // Once the pet has started its attack, a late WAIT block is destroyed with a report
        // instead of waiting for relaunch.
        if (battlePetData.petState == BattlePetData.PETBATTLE_STATE.ALREADYATTACK)
        {
            DestroyMySelf();
        }
        else
        {
            flySpr.gameObject.SetActive(false);
        }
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

		// LEFT and RIGHT arrivals come here with false because they already reported on arrival.
		if(attack)
        {
		    battlePet.AttackMostor(block.AttackValue, block.blockData.category,true);
        }

        GameObject.Destroy(transform.gameObject);
    }

    /// <summary>
    /// Started by name from Move, so the method name must stay as it is.
    /// </summary>
    IEnumerator DelayDestroyMySelf()
    {
        battlePet.AttackMostor(block.AttackValue, block.blockData.category,true);
        yield return new WaitForSeconds(0.05f);
        GameObject.Destroy(transform.gameObject);
    }
}
