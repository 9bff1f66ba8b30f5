/*
 * Loads Achievement.csv once into a shared list of AchievementBiao entries and serves them by id.
 * GetInstance creates the instance on first use, and its constructor parses the file. The
 * Achievement screen reads entries through GetSilpDay, while AddCompontRed advances progress on
 * those same shared objects, so the change shows on the next list build.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using WelroTro;
using System;

public class AxhievementBiaoDan
{
    public IList<AchievementBiao> PetDataList;
    /// <summary>
    /// Number of non-empty data rows parsed; Achievement uses it as the highest id to probe.
    /// </summary>
    public int dayNumber;
    /// <summary>
    /// Reset to false by InitData and read by Achievement.Start to decide whether to reload
    /// entries.
    /// </summary>
    public bool yesorno;

    string csvName = @"Achievement.csv";

    private AxhievementBiaoDan() {
        InitData(WelrotroCSVFile.GetInstance().LoadFile(csvName));
    }



    private static AxhievementBiaoDan _instance = null;
    public static AxhievementBiaoDan GetInstance()
    {
        if (_instance == null)
        {
            _instance = new AxhievementBiaoDan();
        }
        return _instance;
    }



    void InitData(string text)
    {
        // On null or empty text, PetDataList stays null, so later lookups through it throw
        // NullReferenceException.
        if (text == null || text.Equals(String.Empty))
        {
            WelrotroLog.Debug("PetDataList 数据初始化失败");
            return;
        }

        PetDataList = new List<AchievementBiao>();
        // Normalises CRLF and LF endings to a single CR so one Split handles files from any
        // platform.
        text = text.Replace("\r\n", "\r");
        text = text.Replace("\n", "\r");
        AchievementBiao p;
        string[] rows = text.Split('\r');
        dayNumber = 0;
        yesorno = false ;
        for (int i = 1; i < rows.Length; ++i)              //第一行为表头，从第二行开始读取
        {
            if (rows[i] == string.Empty)
                continue;

            p = new AchievementBiao();
            // Columns are separated by semicolons and need at least nine fields. A non-numeric id,
            // type, target or reward column throws FormatException, and the runtime flags and
            // progress start false and 0.
            string[] cols = rows[i].Split(';');
            p.achievemenbtId = int.Parse(cols[0]);
            p.achievementtype = int.Parse(cols[1]);
            p.achievementName = cols[2];
            p.achievementDescription = cols[3];
            p.achievementCondition = cols[4];  
            p.achievementparameter = int.Parse(cols[5]);
            p.achievementRewardtype = int.Parse(cols[6]);
            p.achievementReward = int.Parse(cols[7]);
            p.achievementParamenter = int.Parse(cols[8]);
           
            PetDataList.Add(p);
            dayNumber++;
        }

    }
    /// <summary>
    /// 根据成就Id获取成就
    /// </summary>
    /// <param name="PropId"></param>
    /// <returns></returns>
    public AchievementBiao GetSilpDay(int PropId)
    {
        // Linear scan that returns the first entry with the id, or null if none matches.
        AchievementBiao p ;
        for (int i = 0; i < PetDataList.Count; i++)
        {
            p = PetDataList[i];
            if (p.achievemenbtId == PropId)
            {
                return p;
            }
        }
        return null;
    }



    public void AddCompontRed()
    {
        for (int i = 0; i < PetDataList.Count; i++)
        {
            // Matches the condition text exactly and case-sensitively, and bumps every entry
            // tagged RED by one.
            if (PetDataList[i].achievementCondition == "RED")
            {
                PetDataList[i].achievementparametersum++;
         }
        }
    }
}
