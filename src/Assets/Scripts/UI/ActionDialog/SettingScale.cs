/*
 * Plays an enlarge animation on its own Animator and another on the menghei object; over clears
 * the map flag and destroys the parent object.
 */
using UnityEngine;
using UnityEngine.UI;


public class SettingScale : MonoBehaviour
{
    [HideInInspector]
    public Animator animation;
    public GameObject parent;
    public Animator animation1;
    public GameObject menghei;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Scale()
    {
        // The Animators are fetched on each call, so both objects must carry one by the time Scale
        // runs.
        animation = this.transform.GetComponent<Animator>();
        animation.Play("Bianda");
        animation1 = menghei.transform.GetComponent<Animator>();
        animation1.Play("bianbai");
    }

    public void over()
    {
        MainMap_Change.changeInstance.bigmapminyesorno = false;
        Destroy(parent.gameObject);
    }
}
