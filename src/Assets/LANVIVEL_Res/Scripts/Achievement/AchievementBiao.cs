/*
 * One achievement row as parsed from Achievement.csv, plus runtime flags and a progress counter
 * that the list screen reads and updates.
 */
using System.Collections;
using WelroTro;

public class AchievementBiao                  //成就表
{
    public int achievemenbtId;                //成就Id

    public int achievementtype;               //成就类型

    public string achievementName;            //成就名称

    public string achievementDescription;     //成就描述

    public string achievementCondition;       //成就条件

    public int achievementparameter;          //成就参数

    public int achievementRewardtype;         //成就奖励类型

    public int achievementReward;             //奖励Id 

    public int achievementParamenter;         //奖励数量

    public bool yesorno;                      //成就是否达成

    public bool lingqu;                       //是否已领取

    /// <summary>
    /// Progress counter compared against achievementparameter; AxhievementBiaoDan.AddCompontRed
    /// increments it, and it starts at 0 because it is not read from the CSV.
    /// </summary>
    public int achievementparametersum;

    public ArrayList achievementsList;
   

}
