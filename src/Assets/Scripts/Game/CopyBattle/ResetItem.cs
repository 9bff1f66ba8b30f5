/*
 * Bobs its object up and down at 20 units per second around its position in Start. It turns around
 * once the whole-unit height goes more than 10 units above or below that position, and it starts
 * moving upward.
 */
using UnityEngine;
using WelroTro.Data.Level;
using Spine;
using WelroTro.Data.PlayerData;


public class ResetItem : MonoBehaviour
{

    private float moveTime = 0;
    private Vector3 moveSpeed = new Vector3(0, 20f, 0);
    private float moveMaxTime = 1f;

    private int moveSide = 1;
    private Vector3 Original;

    void Start()
    {
        Original = transform.localPosition;
    }

    void Update()
    {
        Vector3 move = moveSpeed * Time.deltaTime * moveSide;

        transform.localPosition += move;

        if ((int)transform.localPosition.y < (int)Original.y - 10)
        {
            moveSide = 1;
        }
        else if ((int)transform.localPosition.y > (int)Original.y + 10)
        {
            moveSide = -1;
        }
    }
}
