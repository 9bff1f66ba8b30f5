/*
 * Orders friends by Star, highest first, then by Score, highest first; equal stars and scores
 * compare as 0.
 */
using System;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;
/// <summary>
/// 排行榜的排序类
/// </summary>
public class FriendCompare : IComparer<FriendData>
{
	public int Compare(FriendData x, FriendData y)
	{
		int star1 = x.Star;
		int star2 = y.Star;
		int result = star2.CompareTo(star1);
		if (result != 0)
			return result;

		return y.Score.CompareTo(x.Score);
	}
}
