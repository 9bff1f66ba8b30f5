/*
 * Pairs a prop ID with an amount for one extra reward.
 */
using UnityEngine;

public class RewardData  {
	
	public int PropID;
	public int PropNum;
	
	public RewardData(int PropID,int PropNum)
	{
		this.PropID = PropID;
		this.PropNum = PropNum;
	}
	
	public RewardData()
	{
		
	}


}
