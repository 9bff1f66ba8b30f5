/*
 * Collects the particle systems under one transform and plays or stops them together, switching
 * their GameObjects on and off with them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 小木马关卡特效
/// </summary>
public class WoodenHorseEffect
{
    public List<ParticleSystem> effects;
    /// <summary>
    /// 初始化
    /// </summary>
    public WoodenHorseEffect(Transform obj)
    {
        effects = new List<ParticleSystem>();
        // A child whose name contains "GameObject" is treated as a wrapper, and its first child
        // supplies the particle system. Any other child must carry the ParticleSystem itself.
        for (int j = 0; j < obj.transform.childCount; j++)
        {
            Transform name = obj.transform.GetChild(j);
            if (name.name.IndexOf("GameObject") != -1)
            {
                effects.Add(name.GetChild(0).GetComponent<ParticleSystem>());
            }
            else
            {
                effects.Add(name.GetComponent<ParticleSystem>());
            }

        }


    }

    public void Play()
    {
        for (int i = 0; i < effects.Count; i++)
        {
            // Each object is activated before Play, and in Stop it is deactivated after Stop, so
            // an effect is visible only while it plays.
            effects[i].gameObject.SetActive(true);
            effects[i].Play();
        }
    }

    public void Stop()
    {
        for (int i = 0; i < effects.Count; i++)
        {
            effects[i].Stop();
            effects[i].gameObject.SetActive(false);
        }
    }
}
