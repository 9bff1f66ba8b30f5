/*
 * Tab button that holds its SettingType and sets the Animator's Select bool to show the selected
 * or normal look.
 */
using UnityEngine;

public class SettingBtnType : MonoBehaviour
{
    public SettingType Type;

    private Animator anim;

    void Awake()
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
