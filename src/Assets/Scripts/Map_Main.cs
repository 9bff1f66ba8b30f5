using UnityEngine;

/// <summary>
/// The camera of the battle scene over the monsters' path: the monsters stand one after
/// another along it, two on each part of the scenery, and the camera moves on to the
/// next monster when one dies.
/// </summary>
public class Map_Main : MonoBehaviour
{
    //where the monsters stand, in order
    public Transform[] monster;
    //the shadows under the monsters
    public Transform[] yinying;
    //the stones on the path, hidden when the level has no monsters
    public GameObject[] ston;
    //the parts of the scenery along the path
    public GameObject[] mapScenes;
    public GameObject nowCamera;
    //camera speed, units per second
    public float moveSpeed = 10.0f;

    public int curMapScene;
    public int currentMonsterIndex;
    public int Map_ID;
    public bool Map_State;
    //the camera is on its way to the next monster
    public bool changeScene;
    //the camera moves (no block hints meanwhile)
    public bool isRota;

    private Vector3 cameraOffset;
    private Vector3 targetPosition;

    void Start()
    {
        if (monster.Length > 0)
        {
            cameraOffset = nowCamera.transform.position - monster[0].position;
        }
    }

    void Update()
    {
        if (!isRota)
        {
            return;
        }
        Transform cameraTrans = nowCamera.transform;
        cameraTrans.position = Vector3.MoveTowards(cameraTrans.position, targetPosition, moveSpeed * Time.deltaTime);
        if ((cameraTrans.position - targetPosition).sqrMagnitude < 0.0001f)
        {
            isRota = false;
            changeScene = false;
            BlockManager.GetBlockManager().battleLogic.battleMoster.CameraMoveOver();
        }
    }

    //moves the camera on to the monster of currentMonsterIndex; the board's mask stays as the caller set it
    public void ButtonOnClick(BlockBlackMask mask)
    {
        int index = Mathf.Clamp(currentMonsterIndex, 0, monster.Length - 1);
        targetPosition = monster[index].position + cameraOffset;
        isRota = true;
    }

    public void SetMapSceneVisible(int index, bool visible)
    {
        if (index < 0 || index >= mapScenes.Length)
        {
            return;
        }
        mapScenes[index].SetActive(visible);
    }

    public void HiddenSton()
    {
        for (int i = 0; i < ston.Length; i++)
        {
            ston[i].SetActive(false);
        }
    }

    //the level is won: the camera stops and the monsters' shadows go
    public void WinGame()
    {
        isRota = false;
        changeScene = false;
        for (int i = 0; i < yinying.Length; i++)
        {
            yinying[i].gameObject.SetActive(false);
        }
    }
}
