/*
 * Flies an effect along a homing curve to a local target under a given parent and reports arrival
 * once. SetFlyInfo sets the parent, start point and target, and hides greenLightImage; Start sets
 * a launch speed of 800 at an angle of 1.1π. In each Update, Move accelerates, steers toward the
 * target and takes a step. On arrival, FlyOver invokes and clears delFly and starts the
 * deleteDelay countdown, after which the object destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class WinRoundStartFly : MonoBehaviour
{
    public delegate void FlyDelegate();
    public delegate void MoveDelegate();

    //黑色釦球看板
    public GameObject showObj1;
    //金色枫叶特效
    public GameObject showObj2;
    public MoveDelegate delMove;
    public FlyDelegate delFly;
    public Image greenLightImage;
    private float delayShowTime;

    private float delayShowTimeCD = 0.3f;

    public float deleteDelay = 0.5f;

    private bool waitDelete = false;

    private Vector3 targetPos;

    //运动速度
    private float moveSpeed = 0f;
    private float moveSpeed_x = 0f;
    private float moveSpeed_y = 0f;
    //运动时速度增加系数每秒
    private float moveSpeedAddCoe = -50f;
    /// <summary>
    /// Acceleration itself grows by 20000 per second from −50, so the marker slows only for the
    /// first 0.0025 s and then speeds up faster and faster.
    /// </summary>
    private float moveSpeedAddCoeAdd = 20000;
    //运动方向角度
    private float moveAngle = 0f;
    //角度增加速率
    private float angleSpeed = 0f;
    //角度增加速率系数
    private float angleAddCoe = 70f;


    public void SetFlyInfo(Vector3 targetPos_, Vector3 rootPos, Transform parent)
    {
        transform.SetParent(parent);

        transform.localPosition = rootPos;
        transform.localScale = Vector3.one;
        targetPos = targetPos_;
        delMove = FlyOver;
        greenLightImage.gameObject.SetActive(false);
    }

    //飞行结束后
    public void FlyOver()
    {
        // delFly is cleared after the call so the callback runs once. Setting waitDelete stops
        // Move on later frames.
        if (delFly != null)
        {
            delFly();
            delFly = null;
        }
        waitDelete = true;

    }



    void Start()
    {
        InitMove();
        showObj1.SetActive(true);
        showObj2.SetActive(true);
    }

    // Update is called once per frame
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
            Move();
        }
        CheckLightShow();

    }

    /// <summary>
    /// Advances delayShowTime each frame until it reaches 0.3 s, including after arrival.
    /// greenLightImage stays as SetFlyInfo left it.
    /// </summary>
    public void CheckLightShow()
    {
        if (delayShowTime < delayShowTimeCD)
        {
            delayShowTime += Time.deltaTime;
            if (delayShowTime >= delayShowTimeCD)
            {
            }

        }
    }

    /// <summary>
    /// 初始移动相关信息
    /// </summary>
    public void InitMove()
    {
        moveSpeed = 800f;
        // 1.1π points left and slightly down in local space, since both its cosine and sine are
        // negative. ChangeAngle then bends the path toward the target.
        moveAngle = 1.1f * Mathf.PI;
    }

    //设置当前运动角度
    private float VectorAngle(Vector2 from, Vector2 to)
    {
        // Bearing from from to to, within [0, 2π). Atan's (−π/2, π/2) is shifted by π when x < 0,
        // and by 2π when x > 0 and the angle is negative. x == 0 returns π/2 or 3π/2.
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
        moveSpeedAddCoe += moveSpeedAddCoeAdd * Time.deltaTime;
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
        moveAngle += angle_x * Time.deltaTime * angleSpeed;
    }

    /// <summary>
    /// 转向
    /// </summary>
    public virtual void Move()
    {
        // Arrival is declared when both axis steps would overshoot, or when distance_x >= 0.1,
        // meaning the marker is at least 0.1 to the right of the target. The marker then snaps to
        // targetPos and calls FlyOver.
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

        if ((moveSpeed_x == 0f && moveSpeed_y == 0f) || (distance_x >= 0.1))
        {
            transform.localPosition = targetPos;
            FlyOver();
            return;
        }
    }
}
