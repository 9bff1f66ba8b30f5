/*
 * Detail panel for one server: ShowWithData copies an HttpServerData's name, state, address and
 * request total into labels coloured by state, sets the toggle controls and rebuilds the command
 * rows. An active toggle stands for a running server, and ChangeServerState flips it before
 * passing the new state to TextServer, whose reply re-shows the panel with fresh data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using WelroTro.HttpCommand;
using WelroTro.HttpCommand.Data;

public class TestServerCommandList : MonoBehaviour 
{
    public RectTransform emailsParent;
    public GridLayoutGroup emailGirdGoup;

    public TextServer serverView;

    public Transform commandsParent;

    public FriendListGrid listGrid;

    public IList<TestCommandText> texts = new List<TestCommandText>();
    
    public Image toggle;
    public GameObject toggleButton;

    public Text serverName;
    public Text serverAddress;
    public Text serverState;
    public Text RequestTotalNumber;

    public TestCommandText oneCommandPrefabs;

    public HttpServerData serverData;


    public void Hidden()
    {
        this.gameObject.SetActive(false);
    }

    public void ShowWithData(HttpServerData serverData_)
    {
        this.gameObject.SetActive(true);

        serverData = serverData_;
        serverName.text = serverData.serverName;
        // serverState is cast to int to index the parallel ServerStateString and ServerStateColor
        // tables.
        serverState.text = HttpServerData.ServerStateString[(int)serverData.serverState];
        serverAddress.text = serverData.serverIP + ":" + serverData.serverPort;
        RequestTotalNumber.text = "总请求次数 = " + serverData.totalRequestTimes;


        serverName.color = HttpServerData.ServerStateColor[(int)serverData.serverState];
        serverState.color = HttpServerData.ServerStateColor[(int)serverData.serverState];
        serverAddress.color = HttpServerData.ServerStateColor[(int)serverData.serverState];
        RequestTotalNumber.color = HttpServerData.ServerStateColor[(int)serverData.serverState];

        // NONE hides both state controls, SLEEP offers only the button, RUNNING shows the toggle
        // mark as well; any other state leaves them as they were.
        if (serverData.serverState == HttpServerData.SERVER_STATE.NONE)
        {
            toggle.gameObject.SetActive(false);
            toggleButton.SetActive(false);
        }
        else if (serverData.serverState == HttpServerData.SERVER_STATE.SLEEP)
        {
            toggle.gameObject.SetActive(false);
            toggleButton.SetActive(true);
        }
        else if (serverData.serverState == HttpServerData.SERVER_STATE.RUNNING)
        {
            toggle.gameObject.SetActive(true);
            toggleButton.SetActive(true);
        }

        ShowCommands();
    }

    public void ResetSize()
    {
        float wantHight = (emailGirdGoup.cellSize.y * texts.Count) + emailGirdGoup.spacing.y * (texts.Count - 1) + emailGirdGoup.padding.top + emailGirdGoup.padding.bottom;

        emailsParent.sizeDelta = new Vector2(640, Mathf.Max(wantHight, 823));
    }

    public void ShowCommands()
    {
        for (int i = texts.Count; i > 0; i--)
        {
            GameObject tempObj = texts[i - 1].gameObject;
            Destroy(tempObj);
        }

        texts.Clear();

        // maxChild gets the full command count, but at most 10 rows are instantiated; e.g. 25
        // commands give maxChild 25 and rows for indexes 0 to 9, and ResetSize sizes the content
        // for those 10.
        listGrid.maxChild = serverData.commandIDs.Length;
        for (int i = 0; i < Mathf.Min(10, listGrid.maxChild); i++)
        {
            TestCommandText one = Instantiate(oneCommandPrefabs) as TestCommandText;
            one.list = this;
            one.IndexChange(i);
            one.transform.SetParent(commandsParent);
            one.transform.localScale = Vector3.one;
            texts.Add(one);
        }

        ResetSize();
    }


    public void ChangeServerState()
    {
        // An active toggle means RUNNING, so the request asks for SLEEP; otherwise it asks for
        // RUNNING.
        bool state = toggle.gameObject.activeSelf;

        toggle.gameObject.SetActive(!state);

        serverView.ChangeServerState(serverData.serverID, state ? (int)HttpServerData.SERVER_STATE.SLEEP : (int)HttpServerData.SERVER_STATE.RUNNING);
    }

}
