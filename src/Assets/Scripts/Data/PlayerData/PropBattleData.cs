/*
 * Plain holder of two integer fields with no behavior.
 */
using UnityEngine;

public class PropApearData
{
    public int NeedConditions;
    public int OpenNumber;
}
