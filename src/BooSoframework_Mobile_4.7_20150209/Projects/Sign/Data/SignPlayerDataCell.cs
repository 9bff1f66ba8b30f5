/*
 * Pairs a day's reward cell with the player's sign-in state for it; ChangeState just replaces the
 * state.
 */
using UnityEngine;

public class SignPlayerDataCell
{
    public enum SignState
    {
        SignStateUnEnable,
        SignStateEnable,
        SignStateComplete,
        SignStateRepair,
        SignStateTimeUnable
    }

    public SignDataCell dataCell;

    public SignState state;

    public SignPlayerDataCell(SignDataCell dataCell_, SignState state_)
    {
        this.dataCell = dataCell_;
        this.state = state_;
    }

    public void ChangeState(SignState state_)
    {
        this.state = state_;
    }
}
