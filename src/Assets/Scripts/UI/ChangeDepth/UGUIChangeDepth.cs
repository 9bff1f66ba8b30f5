/*
 * Moves this object to TargetObj's sibling index, read once in Awake, each time it is enabled.
 */
using UnityEngine;

public class UGUIChangeDepth : MonoBehaviour {

    public Transform TargetObj;

    int targetDepth;

    void Awake()
    {
        targetDepth = TargetObj.GetSiblingIndex();
    }

    void OnEnable()
    {
        this.transform.SetSiblingIndex(targetDepth);
    }
}
