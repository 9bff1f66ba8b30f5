/*
 * Animates one smoke puff drifting outward while it grows, spins and changes opacity in two timed
 * phases. Each rate is a per-second value found by dividing what remains by a duration, then
 * applied every frame by Move and Scale. The first phase grows to 1.3 in 0.25 s; ScaleOver then
 * slows the drift tenfold and shrinks back to 1 over about 1.083 s, after which the puff
 * deactivates itself. InitAni restores the starting values so a pooled puff can be replayed.
 */
using UnityEngine;

public class MonsterSmokeAni : MoveAni {
    Vector3 targetScale = new Vector3(1.3f, 1.3f, 1.3f);
    private float scaleX = 0f;
    private float scaleTime = 0.25f;
    private float targetRotation = 15f;
    private float rotationZ = 0;
    private float findIn = 1;
    SpriteRenderer spriteRander = null;
    private float findA = 0f;
    private bool startScale = true;
    private void Awake()
    {
      // Expects a child named SmokeAni with a SpriteRenderer; alpha starts at 0.7.
      spriteRander = transform.FindChild("SmokeAni").GetComponent<SpriteRenderer>();
      spriteRander.color = new Color(spriteRander.color.r, spriteRander.color.g, spriteRander.color.b, 0.7f);
    }
    void Start() {
        InitMove();
        InitScale();
    }

    void Update() {
        Move();
        Scale();
    }
    public void InitMove()
    {
        // speed acts as a duration: distance over it gives a rate, e.g. 1.4 units with speed 0.2
        // gives 7 units per second.
        moveX = (targetPos.x - transform.localPosition.x) / speed;
        moveY = (targetPos.y - transform.localPosition.y) / speed;
    }
    void  InitScale()
    {
        // From scale 1 to 1.3 in 0.25 s gives 1.2 per second; 15 degrees gives 60 per second;
        // alpha 0.7 to 1 gives 1.2 per second.
        scaleX = (targetScale.x - transform.localScale.x) / scaleTime;
        rotationZ = targetRotation / scaleTime;
        findA = (findIn - spriteRander.color.a) / scaleTime;
    }
    /// <summary>
    /// 移动的效果
    /// </summary>
    public void Move()
    {
        float deltaTime = Time.deltaTime;
        Vector3 curPos = transform.localPosition;
        transform.localPosition = new Vector3(curPos.x + deltaTime * moveX, curPos.y + deltaTime* moveY, curPos.z);
    }
    /// <summary>
    /// 控制大小
    /// </summary>
    void Scale()
    {
        if (!startScale)
        {
            return;
        }
        float deltaTime = Time.deltaTime;
        // Snaps to the target when one more frame's step would reach or pass it, so scale and
        // alpha end exactly on their targets.
        if (Mathf.Abs(transform.localScale.x - targetScale.x) < Mathf.Abs(Time.deltaTime * scaleX)) {
            transform.localScale = targetScale;
            spriteRander.color = new Color(spriteRander.color.r, spriteRander.color.g,spriteRander.color.b, findIn);
            ScaleOver();
            return;
        }
        // All three axes use the x rate, keeping the scale uniform.
        transform.localScale = new Vector3(transform.localScale.x + deltaTime * scaleX, transform.localScale.y + deltaTime * scaleX, transform.localScale.z  + deltaTime * scaleX);
        transform.localEulerAngles = new Vector3(0,0,transform.localEulerAngles.z + rotationZ *deltaTime);
        spriteRander.color = new Color(spriteRander.color.r, spriteRander.color.g, spriteRander.color.b, spriteRander.color.a + findA * deltaTime);
    }
    void ScaleOver()
    {
        if (targetScale.x == 1.3f)
        {
            SmokeSlowDown();
            // Phase two: from 1.3 to 1 at about -0.28 per second, a further 105 degrees, and alpha
            // from 1 toward 0.32.
            targetScale = new Vector3(1f, 1f, 1f);
            scaleTime = 1.0833333f;
            targetRotation = 105f;
            findIn = 0.32f;
            InitScale();
        }
        else if(targetScale.x == 1f)
        {
            // Stops scaling; deactivating the object also stops Update and so the drift.
            startScale = false;
            DeleMySelf();
        }
    }
    public void InitAni()
    {
        // Awake is called directly to fetch the sprite renderer again before the reset.
        Awake();
        transform.localScale = new Vector3(1, 1, 1);
        transform.localEulerAngles = new Vector3(0, 0, 0);
        spriteRander.color = new Color(spriteRander.color.r, spriteRander.color.g, spriteRander.color.b, 0.7f);
        targetScale = new Vector3(1.3f,1.3f,1.3f);
        scaleX = 0f;
        scaleTime = 0.25f;
        targetRotation = 15f;
        rotationZ = 0f;
        findIn = 1f;
        findA = 0f;
        startScale = true;
        InitMove();
        InitScale();
    }
    public void DeleMySelf()
    {
        this.transform.gameObject.SetActive(false);
    }
    public void SmokeSlowDown()//损坏的时候，速度恒定的减慢 。//when monster is collapsed,the speed will be constant decline
    {
         // Cuts the drift rate to one tenth for the slower second phase.
         moveX = moveX * 1/10;
         moveY = moveY*1/10;
    }
}
