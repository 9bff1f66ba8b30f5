/*
 * Applies the inspector-set UpColor and DownColor gradient to its label in Start, after any
 * SetText call the spawner makes right after instantiating.
 */
using UnityEngine;

public class BattleMidWordShuffle : BattleMidWordTwoColor
{
    public Color UpColor;
    public Color DownColor;

    void Start()
    {
        SetColor(UpColor, DownColor);
    }
}
