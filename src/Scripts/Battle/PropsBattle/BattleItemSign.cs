using UnityEngine;

/// <summary>
/// Where a battle item the player holds comes from, shown as a sign on its button.
/// </summary>
public enum BattleItemSign
{
    BattleForever = 0,  // bought, kept until used
    BattleTime,         // lent for a limited time
    BattleBefore,       // chosen before the battle, only for this battle
}
