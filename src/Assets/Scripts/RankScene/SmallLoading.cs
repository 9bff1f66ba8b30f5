using UnityEngine;

/// <summary>
/// A small waiting sign shown inside one panel while its data comes from the server.
/// </summary>
public class SmallLoading
{
    static SmallLoading _instance = null;

    public static SmallLoading GetInstance()
    {
        if (_instance == null)
        {
            _instance = new SmallLoading();
        }
        return _instance;
    }

    private GameObject loading;

    public void ShowLoading(Transform parent)
    {
        if (loading == null)
        {
            GameObject prefab = (GameObject)Resources.Load("Prefabs/SmallLoading");
            loading = (GameObject)Object.Instantiate(prefab);
            loading.name = prefab.name;
        }
        loading.transform.SetParent(parent);
        loading.transform.localPosition = Vector3.zero;
        loading.transform.localScale = Vector3.one;
        loading.SetActive(true);
    }

    public void EndLoading()
    {
        if (loading != null)
        {
            Object.Destroy(loading);
        }
        loading = null;
    }
}
