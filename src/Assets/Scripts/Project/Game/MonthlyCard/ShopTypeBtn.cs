/*
 * Switches a shop tab between its selected and normal looks through the Animator's "Select" flag;
 * ShopMain selects the tab whose Type matches.
 */
using UnityEngine;
using WelroTro.Data.Shop;

public class ShopTypeBtn : MonoBehaviour
{
    public ShopType Type;

    private Animator anim;

    private GameObject Tag;

    private void Awake()
    {
        anim = this.GetComponent<Animator>();
    }

    //选中状态
    public void SelectState()
    {
        anim.SetBool("Select", true);
    }

    //未选中状态
    public void NormalState()
    {
        anim.SetBool("Select", false);
    }
}
