/*
 * Orders shop items by ItemSort, lowest value first, when passed to List.Sort.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopCompare : IComparer<WelroTro.Data.Shop.ShopData>
{
    public int Compare(WelroTro.Data.Shop.ShopData x, WelroTro.Data.Shop.ShopData y)
    {
        int xx = x.ItemSort;
        int yy = y.ItemSort;
        return xx.CompareTo(yy);
    }
}
