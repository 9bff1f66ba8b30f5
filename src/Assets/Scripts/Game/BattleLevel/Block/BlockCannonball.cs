using UnityEngine;

/// <summary>
/// Settings of a cannon block: what it fires and how often.
/// </summary>
public class BlockCannonball
{
    public enum CANNON_TYPE
    {
        BASIC = 0,
        MARSH,
        SHUFFLE,
        BOMB,
        COLORBOMB,
    }

    public bool iscannonball;
    public CANNON_TYPE cannType = CANNON_TYPE.BASIC;
    // element id of the block it fires
    public int elementID;
    public int minNum;
    public int maxNum;
    // rounds between two shots
    public int attackCount;
    // rounds left before a hit cannon fires again
    public int StunNum;
}
