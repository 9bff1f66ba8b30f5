/*
 * Builds the scrollable achievement list. Resource pulls entries from the shared
 * AxhievementBiaoDan table, marks the ones that are reached and sizes the list background.
 * Instences then places one row per entry, choosing the row prefab by the entry's state, and fills
 * the trophy counters. AchievementTask instantiates each row under achievementBg and gives it a
 * back-reference to this component, so a row that is claimed can call Instences again to rebuild
 * the list.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class Achievement : MonoBehaviour
{
    /// <summary>
    /// Row prefabs chosen by Instences: Prefabsone for entries not yet reached, Prefabstwo for
    /// reached but unclaimed ones, Prefabsthree for claimed ones.
    /// </summary>
    public AchievementPrefabs Prefabsone;
    public AchievementPrefabs Prefabstwo;
    public AchievementPrefabs Prefabsthree;
    /// <summary>
    /// The prefab AchievementTask clones; Instences assigns it right before each call.
    /// </summary>
    [HideInInspector]
    public AchievementPrefabs AchievementPrefabs;
   [HideInInspector]
    public AchievementPrefabs achievement;
    public AchievementBiao achievementbiap;
    public AchievementBiao achievementbiap1;
    public IList<AchievementBiao> achievements;

    public GameObject achievementBg;

    public Text championshiptext;
    public Text Silvertext;
    public Text coppertext;
    public Text trophynumbertext;


    // Use this for initialization
    void Start()
    {
        if (!AxhievementBiaoDan.GetInstance().yesorno)
        {
           Resource();

            Instences();

            AxhievementBiaoDan.GetInstance().yesorno = false;
        }
        else
        {
            Instences();
        }


    }


    // Update is called once per frame
    void Update()
    {
       
    }

    public void Over()
    {
        // Destroys the GameObject this component is attached to.
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// 任务初始化赋值
    /// </summary>
    /// <param name="i"></param>
    public void AchievementTask(int i,AchievementBiao achbiao,int s)
    {
        achievement = Instantiate(AchievementPrefabs) as AchievementPrefabs;
        achievement.transform.SetParent(achievementBg.transform);
        achievement.transform.localScale = new Vector3(1f,1f,1f);
        // Rows sit 156 units apart, with slot 1 at y = 435 + 78*s; each extra row beyond eight
        // raises the start by half a row. For example, s = 2 gives y = 591 for slot 1 and 435 for
        // slot 2.
        achievement.transform.localPosition = new Vector3(0, 435 + 78 * s - 156 * (i - 1), 0);

        AchievementPrefabs achievement1 = achievement.GetComponent<AchievementPrefabs>();
        achievement1.achievement = this;
        // An entry that is not reached always gets the progress view; a reached one gets the
        // progress view or the claimed view depending on its claim flag.
        if (!achbiao.yesorno)
        {
            achievement1.Achievement(achbiao);
        }
        else
        {
            // Reads the field achievementbiap1, which Instences sets to the same entry just before
            // calling, so this tests the entry being placed.
            if (!achievementbiap1.lingqu)
            {
                achievement1.Achievement(achbiao);
            }
            else
            {
                achievement1.Achievementyilingqu(achbiao);
            }
        }

    }


    public void Renwu(int s)
    {
        RectTransform rect = achievementBg.GetComponent<RectTransform>();

        // The background grows 156 units per row beyond eight; for example, s = 2 gives a height
        // of 1341 + 312 = 1653.
        rect.sizeDelta = new Vector2(602,1341+s*156);
    }

    /// <summary>
    /// 成就信息(图标，名字，描述，任务要求)
    /// </summary>
    public void Resource()
    {
        achievements = new List<AchievementBiao>();

        // dayNumber is the count of parsed CSV rows, so the loop probes ids 0 through that count
        // inclusive; ids with no entry come back null and are skipped.
        int Comparative = AxhievementBiaoDan.GetInstance().dayNumber;

        Renwu(Comparative-8);//任务列表长度

        for (int i = 0; i <= Comparative; i++)
        {
            achievementbiap = AxhievementBiaoDan.GetInstance().GetSilpDay(i);

            if (achievementbiap != null)
            {
                // Id 1 is treated as reached and already claimed whatever its progress.
                if (achievementbiap.achievemenbtId == 1)
                {
                    achievementbiap.yesorno = true;
                    achievementbiap.lingqu = true;

                }

                // An entry counts as reached once its progress reaches or passes its target, e.g.
                // 5 of 5 or 6 of 5.
                if ((achievementbiap.achievementparametersum == achievementbiap.achievementparameter) || (achievementbiap.achievementparametersum > achievementbiap.achievementparameter))
                {
                    achievementbiap.yesorno = true;
                }

                achievements.Add(achievementbiap);
            }

        }

    }


    public void RemoveOldSigns()
    {
        for (int i = achievements.Count - 1; i >= 0; i--)
        {
        }

        achievements.Clear();
       

    }


    /// <summary>
    /// 任务实例化及分类
    /// </summary>
    public void Instences() {
        // count1 counts reached-unclaimed rows placed so far, count2 counts claimed rows placed so
        // far, and count3 is the number of rows beyond eight, passed to AchievementTask as s.
        int count1 = 0;
        int count2 = 0;
        int count3 = achievements.Count - 8;
        int taken = 0;  //已领取的成就数
        for (int k = 0; k < achievements.Count; k++)
        {
            if (achievements[k] != null && achievements[k].yesorno && achievements[k].lingqu)
                taken++;
        }

        int number1 = 0;
        int number2 = 0;
        int number3 = 0;
        int number4 = 0;

        // Walks from the last entry to the first. Reached-unclaimed rows take slots 0, 1, 2 in the
        // order met, claimed rows take slots Count, Count-1 and so on downward, and unreached rows
        // use their index shifted by the rows already placed, minus the claimed total. For
        // example, with Count 5 and taken 2, an unreached entry met first at index 4 lands in slot
        // 4 + 0 + 0 - 2 + 1 = 3.
        for (int i = achievements.Count - 1; i >= 0; i--)
        {
            achievementbiap1 = achievements[i];
            if (achievementbiap1 != null)
            {
                if (!achievementbiap1.yesorno)
                {
                    AchievementPrefabs = Prefabsone;
                    AchievementTask(i + count1 + count2 - taken + 1, achievementbiap1, count3);

                }
                else
                {
                    number4++;

                    if (achievementbiap1.achievementtype==1)
                    {
                        number1++;
                    }
                    if (achievementbiap1.achievementtype == 2)
                    {
                        number2++;
                    }
                    if (achievementbiap1.achievementtype == 3)
                    {
                        number3++;
                    }

                    if (!achievementbiap1.lingqu)
                    {
                        AchievementPrefabs = Prefabstwo;
                        AchievementTask(count1, achievementbiap1, count3);
                        count1++;
                    }
                    else
                    {
                        AchievementPrefabs = Prefabsthree;
                        AchievementTask(achievements.Count - count2, achievementbiap1, count3);
                        count2++;
                    }


                }
            }
            
        }

        // The collected count covers every reached entry, claimed or not; the medal counts split
        // that same set by achievementtype 1, 2 and 3.
        trophynumbertext.text = "收集 ："+number4+"/"+achievements.Count;
        championshiptext.text = "x" + number1;
        Silvertext.text = "x" + number2;
        coppertext.text = "x" + number3;

    }



}
