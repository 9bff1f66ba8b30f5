/*
 * Packages an energy cost together with the deduction time, formatted as year-first 24-hour text.
 * It also logs that time when constructed.
 */
using UnityEngine;
using System;

public class HttpUseEnergyData
{
    public int energyNum;    //消耗的体力
    public string refillTime;   //   扣体力的时间，客户端自己填

    public HttpUseEnergyData(int energy, DateTime time)
    {
        this.energyNum = energy;
        this.refillTime = time.ToString("yyyy-MM-dd HH:mm:ss");
        Debuger.Log("##########################" + refillTime);
    }
}
