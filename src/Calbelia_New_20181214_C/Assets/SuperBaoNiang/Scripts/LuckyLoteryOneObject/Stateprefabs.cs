using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro;
public class Stateprefabs : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Escape destroys this object. OnDestroy pops the handler on every destroy path, so it is
        // never invoked afterwards.
        KeyManager.GetInstance().PushEscapeDelegate(destorythis);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void destorythis()
    {

        UnityEngine.Object.Destroy(this.gameObject);
    }
    void OnDestroy()
    {
        KeyManager.GetInstance().PopEscapeDelegate(destorythis);
    }
}
