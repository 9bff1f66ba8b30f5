/*
 * Unity component whose Start and Update methods do nothing.
 */
using UnityEngine;

public class RewardPropData : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
