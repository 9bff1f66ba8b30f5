/*
 * One row of the server list: ReloadShow fills its labels from serverData, colouring all four by
 * the server state, and ClickServer opens the detail panel for that server.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.HttpCommand.Data;
using WelroTro.HttpCommand;

public class TextServerOnes : MonoBehaviour
{

    public Text serverName;
    public Text serverAddress;
    public Text serverRequestNumber;
    public Text serverState;

    public HttpServerData serverData;

    public TestServerCommandList list;

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }

    public void ClickServer()
    {
        list.ShowWithData(serverData);
    }

    public void ReloadShow()
    {
        // serverData must be assigned first, as TextServer.ShowServer does; the state is cast to
        // int to index ServerStateString and ServerStateColor.
        serverName.text = serverData.serverName;
        serverState.text = HttpServerData.ServerStateString[(int)serverData.serverState];
        serverAddress.text = serverData.serverIP + ":" + serverData.serverPort;
        serverRequestNumber.text = "" + serverData.totalRequestTimes;

        serverName.color = HttpServerData.ServerStateColor[(int)serverData.serverState];
        serverState.color = HttpServerData.ServerStateColor[(int)serverData.serverState];
        serverAddress.color = HttpServerData.ServerStateColor[(int)serverData.serverState];
        serverRequestNumber.color = HttpServerData.ServerStateColor[(int)serverData.serverState];
    }
}
