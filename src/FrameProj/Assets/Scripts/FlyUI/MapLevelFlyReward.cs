/*
 * Moves a reward icon to a target. Start turns the distance to targetPos into a per-second
 * velocity, and Update steps along it while beginFly is set. On arrival the icon snaps to the
 * target, runs delMove once and destroys itself. targetPos and speed must be set before Start
 * runs, as MapLevelReward does right after instantiating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapLevelFlyReward : MoveAni {

    public Image flyImage;

    public bool beginFly=false;

    void Start()
    {

        InitMove();
    }

    void Update()
    {
        if (beginFly)
        {
            Move();
        }
    }
     

    public  void InitFlyImage(Sprite sprite)
    {
        flyImage.sprite = sprite;
        flyImage.SetNativeSize();
    }

    /// <summary>
    /// 开始飞
    /// </summary>
    public void StartFly() { 
        beginFly = true;
    }

    public void Move()
    {
        float deltaTime = Time.deltaTime;
        Vector3 curPos = transform.position;

        float disX = curPos.x - targetPos.x;
        float disY = curPos.y - targetPos.y;
         

        // Snaps to the target when the next step would overshoot on either axis.
        if (Mathf.Abs(deltaTime * moveX) > Mathf.Abs(disX) || Mathf.Abs(deltaTime * moveY) > Mathf.Abs(disY))
        {
            transform.position = targetPos;

            MoveOver();
            return;
        }
        transform.position = new Vector3(curPos.x+deltaTime*moveX,curPos.y+deltaTime*moveY,curPos.z);
    }

    public  void MoveOver() { 
        if(delMove!=null)
        {
            delMove();
            // Cleared before the destroy so the callback cannot fire twice.
            delMove = null;
        }


        Destroy(transform.gameObject);
    }


    public void InitMove()
    {

        // speed acts as the travel time: moving 4 units in x with a speed of 0.8 gives a moveX of
        // 5 per second.
        moveX = (targetPos.x - transform.position.x) / speed;
        moveY = (targetPos.y - transform.position.y) / speed;
    }
} 
