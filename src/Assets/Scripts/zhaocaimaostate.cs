/*
 * On Start, passes each prefab's SignPrefabs the prop at the same index of PropDataList. Escape
 * destroys the object.
 */
using UnityEngine;
using UnityEngine.UI; // 引入UI命名空间
using WelroTro.Data.PlayerData;

public class zhaocaimaostate : MonoBehaviour {

    public GameObject[] prefabs;


    // Use this for initialization
    void Start()
    {
        // Paired with the pop in OnDestroy.
        KeyManager.GetInstance().PushEscapeDelegate(Destorythisa);
        Instanceyes();
	}
	
	// Update is called once per frame
	void Update () {

    }

    public void Instanceyes()
    {
        for (int i = 0; i < prefabs.Length; i++)
        {
            // Proplist needs at least prefabs.Length entries, since both are read at index i.
            PropData p = PropDataList.GetInstance().Proplist[i] as PropData;
            prefabs[i].GetComponent<SignPrefabs>().sweepstakes(p);
        }

    }

    public void Destorythisa()
    {
        Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        KeyManager.GetInstance().PopEscapeDelegate(Destorythisa);
    }
}
