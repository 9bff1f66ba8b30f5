/*
 * Builds one page of item cards. Accept takes a page index and instantiates Propsobj for up to six
 * PropDataList entries starting at page * 6, giving each card its PropData. GetPositon places the
 * cards in the static Position grid, two rows of three, with dex as a cycling slot counter. Each
 * card is also added to the static poplist, which every instance shares.
 */
using UnityEngine;
using System.Collections;
using WelroTro.Data.PlayerData;

public class CreateProps : MonoBehaviour
{
    public int dex;

    public GameObject Propsobj;

    public int jilu=0;

    public static Vector3[] Position = new Vector3[] {

        new Vector3(-168f,189f,0),
        new Vector3(0,189f,0),
        new Vector3(168f,189f,0),
        new Vector3(-168f,-98f,0),
        new Vector3(0,-98f,0),
        new Vector3(168f,-98f,0)
    };
    public static ArrayList poplist=new ArrayList();

    void Start()
    {
        dex = 0;
    }
    // Update is called once per frame
    void Update()
    {
    }

    public void Accept(int dex) {
  
      

        jilu = dex;
        int num=0;
        if (dex == 0)
        {
            num = 0;
        }
        else {
            // For example, page 2 covers entries 12 to 17.
            num = dex * 6;
        }
      
        for (int i = num; i < PropDataList.GetInstance().Proplist.Count && i < num + 6; i++)
        {
            PropData data = (PropData)PropDataList.GetInstance().Proplist[i];
            if (data == null || data.Equals(string.Empty))
            {
                // A null entry ends the page early, and the entries after it are not built.
                return;
            }
            GameObject gameObject = (GameObject)Object.Instantiate(Propsobj, this.transform.position, Quaternion.identity);
            gameObject.transform.SetParent(this.gameObject.transform);
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            PropsPrefabDialog dialog = gameObject.GetComponent<PropsPrefabDialog>();
            dialog.Accept(data);
            GetPositon(gameObject);
            poplist.Add(gameObject);
        }
    }

    public void GetPositon(GameObject obj)
    {
        // dex runs from 0 to 5 and then wraps, so a seventh card would reuse slot 0.
        obj.transform.localPosition = Position[dex];
        dex++;
        if (dex > 5)
        {
            dex = 0;
        }
    }
}
