/*
 * Shows boss damage as attack/total text and pops the label to 1.5x when the attack value rises.
 * It uses the same per-frame scale tween as the shield: grow from scale 1 over 0.1 s, then
 * ChangeOver shrinks it back to 1 over 0.2 s.
 */
using UnityEngine;
using LitJson;
using WelroTro;
using UnityEngine.UI;

public class MosterTextHp : MonoBehaviour {

    public Text textHp;
    float speetX;
    float speetY;
    Vector3 targetScale = new Vector3(1, 1, 1);
    // Use this for initialization
    void Start()
    {
        InitScale();
    }
	
	// Update is called once per frame
    void Update()
    {
        ChangeScale();
    }

    void InitScale()
    {
        speetX = (targetScale.x - transform.localScale.x) / time;
        speetY = (targetScale.y - transform.localScale.y) / time;
    }

    void ChangeScale()
    {
        float detailTime = Time.deltaTime;
        Vector3 nownNowScal = transform.localScale;
        float sX = nownNowScal.x - targetScale.x;
        float sY = nownNowScal.y - targetScale.y;
        //需要变化的大小少
        if (Mathf.Abs(detailTime * speetX) > Mathf.Abs(sX) || Mathf.Abs(detailTime * speetY) > Mathf.Abs(sY))
        {
            transform.localScale = targetScale;
            ChangeOver();
        }
        else
        {
            transform.localScale = new Vector3(nownNowScal.x + detailTime * speetX, nownNowScal.y + detailTime * speetY, nownNowScal.z);
        }
    }

    void ChangeOver()
    {
        targetScale = new Vector3(1, 1, 1);
        time = 0.2f;
        InitScale();
    }
    public void ChangeShowText(int attackValue, int allHP)
    {
        textHp.text = ""+attackValue+"/"+allHP;
        // Only an increase pops the text. An equal or lower value, such as a reset, just updates
        // it. lastAttackValue starts at 0, so the first positive value pops.
        if (attackValue > lastAttackValue)
        {
            time = 0.1f;
            targetScale = new Vector3(1.5f, 1.5f, 1);
            ReloadInit();
        }
        lastAttackValue = attackValue;
    }

    public void ReloadInit()
    {
        Vector3 nownNowScal = new Vector3(1f, 1f, 1);
        speetX = (targetScale.x - nownNowScal.x) / time;
        speetY = (targetScale.y - nownNowScal.y) / time;
    }
    public int lastAttackValue = 0;
    float time = 0.1f;
}
