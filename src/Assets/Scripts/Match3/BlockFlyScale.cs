/*
 * Times the scale and enable steps of a flying block with iTween. It pauses the linked BlockFlyAni
 * while the object scales up, then re-enables it after a wait. It then shrinks the object to 0.8
 * over 1 second, or 2.2 seconds while the firecracker item is in use.
 */
using UnityEngine;
using System.Collections;

public class BlockFlyScale : MonoBehaviour
{
    public BlockFlyAni blockflay;
    public Animator animator; 
    void Start()
    {
        // animator is only fetched here, so StartAttackFromRoleToMonster needs Start to have run
        // or the field set in the inspector.
        animator = gameObject.GetComponent<Animator>();      
    }

    void Update()
    {

    }

    public void StartAttackFromDownToRole()
    {
        iTween.ScaleTo(gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.3f);
        blockflay.enabled = false;
        StartCoroutine(WaitAnPrint(0.3f));
    }

    public void StartAttackFromDownToMonster()
    {
    }

    public void StartAttackFromRoleToMonster()
    {
        blockflay.enabled = false;
        blockflay.enabled = true;
        animator.enabled = true;
        // Called by BattlePetData.StartAttack when a queued block is relaunched toward the
        // monster.
        animator.Play("BlockFlyToMoster");
    }

    public void StaticScale()
    {
        blockflay.enabled = false;
        float waitTime = 0.1f;
        // With the firecracker item the scale-up is smaller, 1.3 instead of 1.5, and the wait
        // before re-enabling is 0.15 seconds instead of 0.1.
        if (BattleItemLogic.GetInstance().IsUsingFireCracker)
        {
            waitTime = 0.15f;
            iTween.ScaleTo(gameObject, new Vector3(1.3f, 1.3f, 1.3f), 0.2f);
        }
        else
        {
            iTween.ScaleTo(gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.2f);
        }
        StartCoroutine(WaitAnPrint(waitTime));
    }

    IEnumerator WaitAnPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        blockflay.enabled = true;
        float _delay = 1f;
        if (BattleItemLogic.GetInstance().IsUsingFireCracker)
        {
            _delay = 2.2f;
        }
        iTween.ScaleTo(gameObject, new Vector3(0.8f, 0.8f, 0.8f), _delay);
    }
}
