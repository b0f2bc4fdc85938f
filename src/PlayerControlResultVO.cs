/*
 * Records a player-controlled play's outcome: win, goal, assist, fault and pass count.
 */
using UnityEngine;

public class PlayerControlResultVO
{
    public bool isWin;
    public bool isGoal;
    public bool isAssist;
    public bool isMyFault;
    public int passNum;

    public PlayerControlResultVO()
    {
    }

    /// <summary>
    /// isWin and isMyFault stay false and passNum zero.
    /// </summary>
    public PlayerControlResultVO(bool goal, bool assist)
    {
        isGoal = goal;
        isAssist = assist;
    }

}
