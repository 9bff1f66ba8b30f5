/*
 * Orders rank entries by Score, highest first, ahead of renumbering.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RankCompare : IComparer<RankData>
{
    public int Compare(RankData x, RankData y)
    {
        int xx = x.Score;
        int yy = y.Score;
        return yy.CompareTo(xx);
    }
}
