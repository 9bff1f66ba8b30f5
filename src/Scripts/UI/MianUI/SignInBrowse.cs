/*
 * When the clicked object's name matches SignIn, instantiates Prefab under this object's
 * great-grandparent, at unit scale and local origin.
 */
using UnityEngine;

public class SignInBrowse : MonoBehaviour
{

    public GameObject SignIn;
    public GameObject Prefab;


    // 按钮响应方法
    public void BottonOnClick(GameObject obj)
    {
        if (SignIn.name.Equals(obj.name))
        {
            GameObject go = Instantiate(Prefab, transform.position, transform.rotation) as GameObject;
            go.transform.SetParent(this.transform.parent.parent.parent);
            go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            go.transform.localPosition = new Vector3(0, 0, 0);
        }
    }
}
