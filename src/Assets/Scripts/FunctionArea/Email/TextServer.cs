/*
 * Builds the server list view: ClickGetServer fetches servers and bulletins, then ShowServer
 * replaces its children with one TextServerOnes row per HttpServerDataList entry, each wired to
 * the shared detail panel. ChangeServerState sends a state change, and ChangeOver refreshes the
 * open detail panel and the list once the request completes.
 */
using UnityEngine;
using System.Collections;
using WelroTro.HttpCommand;
using WelroTro.HttpCommand.Data;
using WelroTro;

public class TextServer : MonoBehaviour
{
    public Transform serverOneTrans;
    public TestServerCommandList list;
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeServerState(int serverID, int serverState)
    {
        LinesGameHttp.GetInstance().SetServerState(ChangeOver, serverID, serverState);
    }

    public void ChangeOver()
    {
        
        if(list.gameObject.activeSelf)
        {
            // The open panel is matched by serverID against the refreshed list so it shows that
            // server's new state.
            int tempServerID = list.serverData.serverID;

            ArrayList temp = HttpServerDataList.GetInstance().serverList;
            for (int i = 0; i < temp.Count; i++)
            {
                HttpServerData one = (HttpServerData)temp[i];

                if (one.serverID == tempServerID)
                {
                    list.ShowWithData(one);
                }
            }
        }
        ShowServer();
    }

    public void ClickGetServer()
    {
        LinesGameHttp.GetInstance().GetServerAndBulletin(ShowServer);
    }
    public void ShowServer()
    {
        ArrayList temp = HttpServerDataList.GetInstance().serverList;

        // Destroy takes effect at the end of the frame, so childCount stays fixed while this loop
        // runs and the old rows vanish after the new ones are added.
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject tempObj = transform.GetChild(i).gameObject;
            Destroy(tempObj);
        }
        if (temp.Count <= 0)
        {

            return;
        }

        for (int i = 0; i < temp.Count; i++)
        {

            Transform trans = Instantiate(serverOneTrans) as Transform;
            trans.parent = transform;
            trans.localScale = new Vector3(1, 1, 1);

            TextServerOnes ones = trans.GetComponent<TextServerOnes>();
            ones.list = list;
            ones.serverData = (HttpServerData)temp[i];
            ones.ReloadShow();
            trans.gameObject.SetActive(true);
        }
    }
}
