/*
 * Coordinates the start of the win-round bombing. AddFly spawns a WinRoundStartFly under this
 * transform that flies from (-210, -37, -30) to the local origin; on arrival its delFly starts the
 * three win animator states. AddFlyDelay only sets a flag that Update consumes on the next frame
 * to call battleLogic.WinBombStart. LightOver resets the three animators to "default" before
 * calling WinBombStart as well.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 胜利回合开始
/// </summary>
public class WinRoundStartAni : MonoBehaviour
{

    public WinRoundStartFly roundStartFlyPrefabs;
    public GameObject bombLight;
    public Animator animator;
    public Animator animatorBack;
    public Animator animatorNum;
    public BattleLogic battleLogic;
    private float addTime;
    private bool isAddFly;

    public float addDelayTimeCD;
    private float addDelayTime;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isAddFly)
        {
            addDelayTime = 0f;
            isAddFly = false;
            BeginBomb();
        }
    }
    public void AddFlyDelay()
    {
        isAddFly = true;
        addDelayTime = 0f;
    }
    public void AddFly()
    {
        
        WinRoundStartFly cell = (Instantiate(roundStartFlyPrefabs)) as WinRoundStartFly;

        // Parenting happens inside SetFlyInfo, so both the start point and the zero target are
        // local to this object.
        cell.SetFlyInfo(Vector3.zero, new Vector3(-210f, -37f, -30f), transform);
        cell.delFly = FlyOver;
    }

    /// <summary>
    /// 通知battleLogic引爆
    /// </summary>
    public void BeginBomb()
    {
        battleLogic.WinBombStart();
    }
    public void LightOver()
    {
        animator.Play("default");
        animatorBack.Play("default");
        animatorNum.Play("default");
        battleLogic.WinBombStart();
          
    }
    public void FlyOver()
    {
        animator.Play("WinBombAni");
        animatorBack.Play("WinRoundBackAni");
        animatorNum.Play("WinBombNum");

    }
}
