using UnityEngine;


/// <summary>
/// One row of ActiveList.csv. Activegetreward is runtime state, not read from the file.
/// </summary>
public class ActiveData  {

    public int ID;                // 编号Id

    public int Activedegree;      //活跃度

    public int ActiveType;        //活跃类型

    public int ActiveReward;      //活跃奖励

    public int Activenumber;      //活跃值

    public bool Activegetreward;  //是否领取
	
}
