using UnityEngine;

/// <summary>
/// Moves the camera from one map to the next, keeping its place relative to the map.
/// </summary>
public class TestCamera2 : MonoBehaviour {

    public Transform[] maps;

    public Transform cameraTran;

    private int nowMap;

    public void ChangeMap()
    {
        if (maps.Length == 0)
        {
            return;
        }
        int nextMap = (nowMap + 1) % maps.Length;
        cameraTran.position += maps[nextMap].position - maps[nowMap].position;
        nowMap = nextMap;
    }
}
