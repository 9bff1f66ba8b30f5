/*
 * Flies a marker in a straight line at constant speed from a world position to a target block,
 * then converts that block into a bomb. SetFlyInfo must run before Start: it reparents the marker
 * under the block's parent and stores the target and flyIndex. Start uses these to compute travel
 * time and to schedule delFly after a delay that shrinks as flyIndex grows. Update drives
 * MoveStraight until arrival, when FlyOver starts the conversion effect and stops the particles.
 * The effect's Spine event swaps in random bomb data, and the marker destroys itself deleteDelay
 * seconds later. Move, ChangeSpeed and ChangeAngle implement a curved homing path instead.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class WinRoundFly : MonoBehaviour
{
    public delegate void FlyDelegate();
    public delegate void MoveDelegate();

    //目标碰撞的BlockUI方块对象
    public Block targetBlock;
    //黑色釦球看板
    public GameObject showObj1;
    //金色枫叶特效
    public GameObject showObj2;
    public ParticleSystem showObj1Particle1;
    public ParticleSystem showObj1Particle2;

    /// <summary>
    /// SetFlyInfo sets this to FlyOver, but this class never invokes it.
    /// </summary>
    public MoveDelegate delMove;
    /// <summary>
    /// Set by the spawner. BeginNextBomb invokes it at most once and then clears it.
    /// </summary>
    public FlyDelegate delFly;

    private int flyIndex;
    private SkeletonAnimation converAnimation;

    /// <summary>
    /// Seconds the marker lingers after arrival before Update destroys it. The countdown starts
    /// only after waitDelete is set.
    /// </summary>
    public float deleteDelay = 0.5f;

    private bool waitDelete = false;

    private Vector3 targetPos;


    //运动速度
    private float moveSpeed = 0f;
    /// <summary>
    /// These speed and angle fields feed only Move, ChangeSpeed and ChangeAngle, not the
    /// MoveStraight path that Update uses.
    /// </summary>
    private float moveSpeed_x = 0f;
    private float moveSpeed_y = 0f;
    //运动时速度增加系数每秒
    private float moveSpeedAddCoe = 18f;

    //运动方向角度
    private float moveAngle = 0f;
    //角度增加速率
    private float angleSpeed = 6f;
    //角度增加速率系数
    private float angleAddCoe = 8f;


    //创建时的起始坐标 用于计算匀速运动
    private Vector3 rootPosition = Vector3.zero;
    //最大运动时间
    private float moveMaxTime = 0f;
    //当前运动时间
    private float nowMoveTime = 0f;
    public void SetFlyInfo(Block targetBlock_, Vector3 rootWorldPos, int flyIndex_)
    {
        targetBlock = targetBlock_;
        //挂载上目标UI
        transform.parent = targetBlock.transform.parent;
        //设置当前坐标为世界父对象当前坐标
        transform.position = rootWorldPos;
        //调整Z坐标
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -6.5f);
        transform.localScale = Vector3.one;
        // targetPos is the target's localPosition under the parent the marker was just attached
        // to, so both positions share one space for the Lerp in MoveStraight.
        targetPos = targetBlock.transform.localPosition;

        delMove = FlyOver;

        flyIndex = flyIndex_;
        WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("Match_Flyout");
    }

    //飞行结束后
    public void FlyOver()
    {
        // FlyOver runs once on arrival, because setting waitDelete switches Update from moving to
        // counting down deleteDelay.
        ChageBody();
        waitDelete = true;
        showObj2.SetActive(false);
        if (showObj1Particle1 != null)
        {
            // Only emission is stopped, so particles already alive can finish during deleteDelay.
            showObj1Particle1.enableEmission = false;
        }
        if (showObj1Particle2 != null)
        {
            showObj1Particle2.enableEmission = false;
        }
    }
    private void DestroyBlock()
    {
        targetBlock.CheckDestructionRewards();
        targetBlock.DestroyWithLinkOrBomb(0, false);
    }
    private void ChageBody()
    {
        // The data swap is triggered by the conversion effect's Spine event in
        // EventAnimationState, not by its completion; the complete handler does nothing.
        converAnimation = targetBlock.blockManager.particleManager.ShowConverToBombBlockEffect(targetBlock);
        converAnimation.state.Event += EventAnimationState;
        converAnimation.state.Complete += CompleteAnimationState;
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);


    }
    void EventAnimationState(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Every Spine event the conversion effect fires lands here. A random id from
        // LinesDefine.BomBlcokIdList is turned into element and block data, flagged
        // isStepConvertToBomb and assigned to the target block. The int overload of Random.Range
        // excludes its upper bound, so every list index can be chosen. Each further event repeats
        // the swap with a new random id.
        int idRandom = Random.Range(0, LinesDefine.BomBlcokIdList.Count);
        System.Collections.ArrayList arr = LinesDefine.BomBlcokIdList;
        int idTemp = (int)arr[idRandom];
        int id = idTemp;
        var ELMData = WelroTro.Data.Customs.ElementDataList.GetInstance().GetElementForID(id);
        BlockData BLD = WelroTro.Data.Customs.ElementDataList.GetInstance().GetBlockForElement(ELMData, string.Empty);
        BLD.isStepConvertToBomb = true;
        targetBlock.blockData = BLD;

        //同步方块数据到blocktemp
        BLD.CheckData(targetBlock, targetBlock.blockManager);
        BLD.GetBlockImageName(false);

        //加载BlockTemp方块上层内容
        targetBlock.ShowRootImage();
        targetBlock.ShowRootImage();
        // The block's visuals have been rebuilt from the new data before the bomb is registered at
        // its grid position.
        targetBlock.blockManager.specialBlockManager.specialBombGrid.AddBombOnMapPos(targetBlock.blockPosition_X, targetBlock.blockPosition_Y, 100f, false, false);
    }

    private void CompleteAnimationState(Spine.AnimationState _state, int _trackIndex, int _loopCount)
    {
    }
    void Start()
    {
        // InitMove reads targetPos and the current position, so SetFlyInfo has to run before this
        // first frame. Instantiating and calling SetFlyInfo in the same frame satisfies that.
        InitMove();
        showObj1.SetActive(true);
        StartCoroutine("BeginNextBomb");
    }

    private static float maxDelayCallTime = 0.4f;
    IEnumerator BeginNextBomb()
    {
        int nowIndex = Mathf.Min(flyIndex, 8);
        float second = maxDelayCallTime / ((flyIndex + 10f) / 10f);
        // The delay falls linearly with flyIndex, capped at 8. Index 0 waits 0.4 s, index 4 waits
        // 0.4 × (1 − 0.25) = 0.3 s, and index 8 or more waits 0.2 s.
        second = maxDelayCallTime * (1f - nowIndex / 8f * 0.5f);
        yield return new WaitForSeconds(second);
        if (delFly != null)
        {
            // delFly is cleared after the call, so the spawner's callback runs once while the
            // marker keeps flying.
            delFly();
            delFly = null;
        }
        yield return null;
    }

    void Update()
    {

        if (waitDelete)
        {
            deleteDelay -= Time.deltaTime;

            if (deleteDelay <= 0)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            MoveStraight();
        }
    }


    /// <summary>
    /// 初始移动相关信息
    /// </summary>
    public void InitMove()
    {
        // Speed and angle feed only Move; the straight path needs rootPosition and moveMaxTime.
        moveSpeed = 12;
        moveAngle = Mathf.PI;
        rootPosition = transform.localPosition;
        // Travel time is distance / 35, so MoveStraight covers 35 local units per second; 350
        // units take 10 s. A zero distance gives 0, and MoveStraight arrives on the first frame
        // before dividing by it.
        moveMaxTime = Vector3.Distance(transform.localPosition, targetPos) / 35f;
        nowMoveTime = 0f;

    }

    //设置当前运动角度
    private float VectorAngle(Vector2 from, Vector2 to)
    {
        // Returns the direction from from to to in radians, within [0, 2π). Atan gives (−π/2,
        // π/2); π is added when x < 0, and 2π when x > 0 and the angle is negative. For v = (−1,
        // −1) this gives π/4 + π = 5π/4. v.x == 0 is handled separately because v.y / v.x is then
        // infinite or NaN.
        Vector2 v = to - from;
        float angle = Mathf.Atan(v.y / v.x);

        if (v.x == 0)
        {
            if (v.y > 0)
            {
                return 0.5f * Mathf.PI;
            }
            else
            {
                return 1.5f * Mathf.PI;
            }
        }
        else if (v.x > 0)
        {
            if (angle < 0)
            {
                angle += 2 * Mathf.PI;
            }
        }
        else if (v.x < 0)
        {
            angle += Mathf.PI;
        }

        return angle;
    }

    /// <summary>
    /// 改变移动速度
    /// </summary>
    public void ChangeSpeed()
    {
        moveSpeed += moveSpeedAddCoe * Time.deltaTime;
    }

    //改变移动角度
    public void ChangeAngle()
    {
        //计算当前位置到目标的原始角度
        float originalAngle = VectorAngle(new Vector2(transform.localPosition.x, transform.localPosition.y), new Vector2(targetPos.x, targetPos.y));

        //计算原始角度与当前角度的差距
        float angle_x = originalAngle - moveAngle;
        //角度差距小于0.01
        if (Mathf.Abs(angle_x) <= 0.01)
        {
            moveAngle = originalAngle;
            return;
        }

        //角度差超出180度  代表另外一个方向快
        if (Mathf.Abs(angle_x) > Mathf.PI)
        {
            if (angle_x > 0)
            {
                angle_x -= 2 * Mathf.PI;
            }
            else
            {
                angle_x += 2 * Mathf.PI;
            }

        }

        //角度加速
        angleSpeed += angleAddCoe * Time.deltaTime;
        // Each frame the angle moves by difference × deltaTime × angleSpeed, and angleSpeed grows
        // by angleAddCoe every second, so the turn tightens over time.
        moveAngle += angle_x * Time.deltaTime * angleSpeed;
    }
    
    /// <summary>
    /// 匀速运动
    /// </summary>
    public void MoveStraight()
    {
        nowMoveTime += Time.deltaTime;
        if (nowMoveTime >= moveMaxTime)
        {
            nowMoveTime = moveMaxTime;
            transform.localPosition = targetPos;
            FlyOver();
            return;
        }
        transform.localPosition = Vector3.Lerp(rootPosition, targetPos, (nowMoveTime / moveMaxTime));
    }

    /// <summary>
    /// 转向
    /// </summary>
    public virtual void Move()
    {
        // Steps along moveAngle at a speed that grows by moveSpeedAddCoe per second. v is built
        // before the per-axis zeroing, so that zeroing feeds only the arrival test. Arrival is
        // declared when both axis steps would overshoot, or when distance_y <= 0.1, meaning the
        // marker is at most 0.1 above the target or anywhere below it.
        ChangeSpeed();
        ChangeAngle();
        moveSpeed_x = moveSpeed * Mathf.Cos(moveAngle) * Time.deltaTime;
        moveSpeed_y = moveSpeed * Mathf.Sin(moveAngle) * Time.deltaTime;
        Vector3 nowPos = transform.localPosition;
        float distance_x = nowPos.x - targetPos.x;
        float distance_y = nowPos.y - targetPos.y;
        Vector3 v = new Vector3(moveSpeed_x, moveSpeed_y, 0);

        if (Mathf.Abs(moveSpeed_x) > Mathf.Abs(distance_x))
        {
            moveSpeed_x = 0f;

        }
        if (Mathf.Abs(moveSpeed_y) > Mathf.Abs(distance_y))
        {
            moveSpeed_y = 0f;
        }

        transform.localPosition += v;


        if ((moveSpeed_x == 0f && moveSpeed_y == 0f) || (distance_y <= 0.1))
        {
            transform.localPosition = targetPos;
            FlyOver();
            return;
        }
    }

}
