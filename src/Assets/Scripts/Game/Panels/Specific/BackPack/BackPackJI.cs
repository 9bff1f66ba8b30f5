/*
 * Shows a shared tip object, tress, beside whichever of three skill buttons is being held. It
 * hides the tip on another click or touch, or once two seconds have passed since the last press.
 * Each frame it parents tress under the pressed button and resets its local position and scale, so
 * the tip follows that button.
 */
using UnityEngine;
using WelroTro.Data;
using WelroTro.Data.PlayerData;
public class BackPackJI:MonoBehaviour {
    public GameObject tress;
    public BSUGUIButton skillButton;
    public BSUGUIButton skillButton1;
    public BSUGUIButton skillButton2;
    public float waittime;
    private void Awack()
    {
    }
    // Use this for initialization
    void Start () {
        tress.transform.localScale = new Vector3(1, 1, 1);
        tress.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
     if( skillButton.IsPressedOnButton())
        {
            // waittime holds the time of the most recent press; the final branch hides the tip
            // once Time.time exceeds it by more than 2.
            waittime = Time.time;
            tress.transform.parent = skillButton.gameObject.transform;
            tress.SetActive(true);
            waittime = Time.time;
        }
        else if (skillButton1.IsPressedOnButton())
        {
            tress.transform.parent = skillButton1.gameObject.transform;
            tress.SetActive(true);
            waittime = Time.time;
        }
        else if (skillButton2.IsPressedOnButton())
        {
            tress.transform.parent = skillButton2.gameObject.transform;
            tress.SetActive(true);
            waittime = Time.time;
        }
        else if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
        {
            if (!skillButton2.IsPressedOnButton() || !skillButton1.IsPressedOnButton() || skillButton.IsPressedOnButton())
            {
                if (tress.activeSelf == true)
                {
                    tress.SetActive(false);
                }
            }
        }
        else
            if (waittime + 2 < Time.time)
            {
                if (tress.activeSelf == true)
                    tress.SetActive(false);
            }  
        // Reapplied every frame after any reparenting, which keeps the same offset and scale
        // relative to whichever button is the current parent.
        tress.transform.localPosition = new Vector3(63, -136, 0);
        tress.transform.localScale = new Vector3(1, 1, 1);
    }
    public void BackPack(int Pet, int Sum)
    {
        WelroTro.Data.PlayerData.PropData propdata = PropDataList.GetInstance().GetPropdata(Pet);
    }
}
