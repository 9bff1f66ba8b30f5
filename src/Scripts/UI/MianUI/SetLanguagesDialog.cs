/*
 * Builds a language picker from the rows returned by WelrotroLanguageSetting. It creates one
 * button for each row marked "√", names each button by its language key, and stacks the buttons
 * vertically with a count-dependent spacing. A marker object TU is placed on the current
 * language's button. Clicking another button moves the marker, switches and reloads the language,
 * and relabels the title and every button. Closing spawns `prefabs` in this dialog's place.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using WelroTro;

public class SetLanguagesDialog : MonoBehaviour
{
    public GameObject Chinese;
    public GameObject English;
    public GameObject Japan;
    public GameObject TU;
    public GameObject CloseBtn;
    public GameObject prefabs;
    public Animator ani;
    public Text title;
    public Text btntext;
    private List<List<string>> datalist;
    public GameObject Btnprefabs;
    public GameObject tu;
    public GameObject weizhi;
    public float Newy;
    private ArrayList btns = new ArrayList();
    /// <summary>
    /// Vertical spacing looked up by button count minus one; counts above the array length use the
    /// last entry, 80.
    /// </summary>
    public static int[] dis = new int[] {0,103,103,103,103,103,80,80,80,80};

    void Start()
    {
       
        // At this point btns is still empty, so Change only sets the title; the buttons get their
        // text in InitBtns.
        Change();   
        datalist = WelrotroLanguageSetting.GetInstance().GetData();
        GameObject defualt = null;

        defualt = InitBtns();
        SetBtnPos();
        // The marker is parented next to the default button and placed on it, so it shows the
        // active language on open.
        TU = Instantiate(tu, transform.position, transform.rotation) as GameObject;
        TU.transform.SetParent(defualt.transform.parent);
        TU.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        TU.transform.localPosition = defualt.transform.localPosition;

    }



    public GameObject InitBtns()
    {
        GameObject defuat = null;
        for (int i = 0; i < datalist.Count; i++)
        {
            IList<string> list = datalist[i];
            // Only rows with at least four columns whose fourth column is "√" get a button; column
            // 1 is the language key.
            if (list.Count > 3 && list[3].Equals("√"))
            {

                GameObject go = Instantiate(Btnprefabs, transform.position, transform.rotation) as GameObject;
                go.transform.SetParent(transform.FindChild("背景"));
                go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                go.name = list[1];
                btntext = go.transform.FindChild("Text").GetComponent<Text>();

                // Returns the button matching the current language type, or null if no enabled row
                // matches.
                if (list[1].Equals(WelrotroLanguage.GetCurLanguageType()))
                {
                    defuat = go;
                }
                getBtnText(list[1], btntext);
                btns.Add(go);
                EventTriggerListener.Get(go).onClick = ButtonClick;
            }
        }
        return defuat;
    }

    public void SetBtnPos()
    {
        float dis1;
        if (btns.Count > dis.Length)
        {
            dis1 = dis[dis.Length - 1];
        }
        else
        {
            dis1 = dis[btns.Count - 1];
        }
        // This is integer division, so an even count truncates. With 3 buttons, initY is 1 and the
        // spacing is dis[2] = 103, giving y = 103, 0, -103. With 4 buttons, initY is 1, not 1.5.
        float initY = (btns.Count - 1) / 2;
        for (int i = 0; i < btns.Count; i++)
        {
            GameObject go = btns[i] as GameObject;
            Newy = (initY - i) * dis1;
            go.transform.localPosition = new Vector3(0, Newy, 0);
        }

    }

    public void getBtnText(string key, Text bt)
    {
        string text = WelrotroLanguage.GetInstance().GetText("Languages_btn_" + key);
        bt.text = text + string.Empty;
    }

    public void ButtonClick(GameObject l_id)
    {
        WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
        // Picking the active language returns early, so no reload happens.
        if(l_id.name.Equals(WelrotroLanguage.GetCurLanguageType()))
        {
            return;
        }
        TU.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        TU.transform.localPosition = l_id.transform.localPosition;
        WelrotroLanguage.SetCurLanguageType(l_id.name);
        WelrotroLanguage.GetInstance().ReLoadData();
        // After the reload, Change fetches every label again in the new language.
        Change();
    }

    public void closeClick(GameObject obj)
    {
        if (CloseBtn.name.Equals(obj.name))
        {
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Close");
            GameObject go = Instantiate(prefabs, this.transform.position, this.transform.rotation) as GameObject;
            go.transform.SetParent(this.gameObject.transform.parent);
            go.transform.localPosition = new Vector3(0, 0, 0);
            go.transform.localScale = new Vector3(1, 1, 1);
            Destroy(this.gameObject);
        }
    }

    public void Change()
    {
        string str = WelrotroLanguage.GetInstance().GetText("Languages_btn_title");
        title.text = str + string.Empty;

        for (int i = 0; i < btns.Count; i++)
        {
            GameObject go = btns[i] as GameObject;
            Text bt = go.transform.FindChild("Text").GetComponent<Text>();
            getBtnText(go.name, bt);
        }

    }


}
