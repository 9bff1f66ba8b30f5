/*
 * Repair costs for one month card: maps each repair day to its diamond cost and tracks the highest
 * day added.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignMonthCardCell
{
    public enum MonthCardType
    {
        CardTypeNoCark,
        CardTypeNormalCark,
        CardTypeSeniorCark,
        CardTypeMax
    }

    public MonthCardType cardType;

    public int maxRepairDay;

    public Dictionary<int, int> repairDiamond;

    public SignMonthCardCell(MonthCardType cardType_)
    {
        this.cardType = cardType_;
        this.repairDiamond = new Dictionary<int, int>();
    }

    public void AddDayAndDiamond(int day, int diamond)
    {
        // E.g. adding (3,10), (1,5), (3,12) gives maxRepairDay 3 and costs {3:12, 1:5}; a repeated
        // day overwrites its cost.
        if (day > maxRepairDay)
        {
            maxRepairDay = day;
        }

        if (this.repairDiamond.ContainsKey(day))
        {
            this.repairDiamond[day] = diamond;
        }
        else
        {
            this.repairDiamond.Add(day, diamond);
        }
    }
}
