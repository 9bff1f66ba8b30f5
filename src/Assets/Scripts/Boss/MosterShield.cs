/*
 * Shows a boss shield icon with its colour ring and pops it in size when hit. Each frame Update
 * moves the scale toward targetScale at a speed chosen so the trip takes time seconds. On arrival
 * ChangeOver sets the target back to scale 1 over 0.2 s, so every pop grows, shrinks back and then
 * stays still.
 */
using UnityEngine;
using LitJson;
using WelroTro;
using UnityEngine.UI;

public class MosterShield : MonoBehaviour
{
    float speetX;
    float speetY;
    public Image shieldImage;
    public Image shieldTypeImage;//护盾色Q彈圈
    Vector3 targetScale = new Vector3(1, 1, 1);
    float time = 0.1f;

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
        // Snaps to the target when this frame's step would pass it on either axis. At rest both
        // speeds are 0, the test fails and the scale is unchanged.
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

    private void ChangeOver()
    {
        targetScale = new Vector3(1, 1, 1);
        time = 0.2f;
        InitScale();
    }

    public void ReloadInit()
    {
        Vector3 nownNowScal = new Vector3(1f, 1f, 1);
        // The speed assumes a start of scale 1. A target of 1.5 over 0.1 s gives 5 per second, and
        // ChangeOver then returns at -2.5 per second over 0.2 s.
        speetX = (targetScale.x - nownNowScal.x) / time;
        speetY = (targetScale.y - nownNowScal.y) / time;
    }

    public void SetShieldImageActive(bool active_)
    {
        shieldImage.gameObject.SetActive(active_);
    }

    public void InitShowShield(string name,BlockColorType blockColorType)
    {
        shieldImage.sprite = WelrotroSprite.LoadSprite(name, "Blocks");
        shieldTypeImage.sprite = WelrotroSprite.LoadSprite(blockColorType.name + "_Shields", "Blocks");
    }

    public void ChangeShowShield()
    {
        time = 0.1f;
        targetScale = new Vector3(1.5f, 1.5f, 1.5f);
        ReloadInit();
    }

    public void ChangeShowShieldAttack()
    {
        time = 0.1f;
        targetScale = new Vector3(1.8f, 1.8f, 1.8f);
        ReloadInit();
    }
}
