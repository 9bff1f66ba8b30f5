/*
 * Switches between a 3D view and this 2D world panel. Each of the six named handlers passes an
 * index from 0 to 5 to Screenactive. Screenactive resets Set's local position, activates
 * _3Dprefab, hides this panel and leaves only the chosen screen active. return3d and _3Dtoworld
 * swap the two views without touching the screens.
 */
using UnityEngine;

public class Worldscript : MonoBehaviour {
    
    /// <summary>
    /// 日本
    /// </summary>
    public void Japanese() {
        Screenactive(0);
    }
    /// <summary>
    /// 泰国
    /// </summary>
    public void Thai()
    {
        Screenactive(1);
    }
    /// <summary>
    /// 埃及
    /// </summary>
    public void Egypt()
    {
        Screenactive(2);
    }
    /// <summary>
    /// 0~80
    /// </summary>
    public void T080()
    {
        Screenactive(3);
    }
    /// <summary>
    /// 0~100
    /// </summary>
    public void To100()
    {
        Screenactive(4);
    }
    /// <summary>
    /// 0~120
    /// </summary>
    public void To120()
    {
        Screenactive(5);
    }


    public void Screenactive(int number)
    {
		this.Set.localPosition =new Vector3(0,12,-19.9f);
        this._3Dprefab.SetActive(true);
        // Deactivating this object does not stop the running call, so the loop below still runs.
        gameObject.SetActive(false);
        // For example, number 2 turns on screen[2] and turns off every other screen. An index
        // outside the array turns all of them off.
        for (int i = 0; i < screen.Length; i++)
        {
            if (i == number)
            {
                screen[i].SetActive(true);
            }
            else
            {
                screen[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// 返回3d界面
    /// </summary>
    public void return3d()
    {
        _3Dprefab.SetActive(true);
        gameObject.SetActive(false);
    }

    public void _3Dtoworld()
    {
        _3Dprefab.SetActive(false);
        gameObject.SetActive(true);
    }
    public GameObject _3Dprefab;
    public GameObject[] screen;
    public Transform Set;


}
