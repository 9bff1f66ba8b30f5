/*
 * A rank tab button: it holds the tab's RankType and sets the animator's Select flag for its
 * highlighted or normal look.
 */
using UnityEngine;

public class RankBtnType : MonoBehaviour 
{
    public RankType Type;
    private Animator anim;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void SelectState()
    {
        anim.SetBool("Select", true);
    }

    public void NormalState()
    {
        anim.SetBool("Select", false);
    }
}
