/// <summary>
/// Holds one leaderboard entry from the server. RankBoard matches Item_Id against the player id,
/// sorts by Score and rewrites Item_Rank as the 1-based position after sorting.
/// </summary>
public class RankData
{
    public long Item_Id;                        //     玩家id
    public string Item_Suid;                       //     游戏的外部服务器的ID
    public string Item_Name;                       //     名字
    public int Item_Rank;                       //     排名
    public int type;                            //     排行类型
    public int Score;                           //     得分数
    public string Item_IconFileName;               //     头像
    public string Item_Sex;                        //     性别
    public string Item_Area;                       //     地区
    public string maxLevel;                        //     最高关卡
}
