/*
 * Describes one match event: the attacking team, its kick type, when it happens within the half,
 * and outcome flags such as the player's goal, assist or fault.
 */
using UnityEngine;

public class MatchEventVO
{
    public bool needIngore;
    public int time;
    public int attackTeam;
    public bool playerTrigger;
    public KickType action;
    public bool isEndEvent;
    public bool isStartEvent;
    public bool isWin;
    public bool isMyPlayerAssist;
    public bool isMyPlayerGoal;
    public bool isMyFault;
    public int passNum;

    public int shootPlayerDex;
    public int assitPlayerDex;

    public bool isFirstHalf;
    public int homeTeam;
    public int awayTeam;
    public bool isGoalAttempt;

    public MatchEventVO()
    {
        // Kick type is drawn by weight: below 2 gives PENALTY (2%), below 15 FREEKICK (13%), below
        // 23 SLIDELINE (8%), below 29 CORNOR (6%), otherwise NORMAL (71%); PASS and DRIBBLE are
        // never drawn here.
        float random = UnityEngine.Random.Range(0, 100f);
        if (random < 2) action = KickType.PENALTY;
        else if (random < 15) action = KickType.FREEKICK;
        else if (random < 23) action = KickType.SLIDELINE;
        else if (random < 29) action = KickType.CORNOR;
        else action = KickType.NORMAL;
    }

    public int defenceTeam
    {
        get { return attackTeam == homeTeam ? awayTeam : homeTeam; }
    }

    public bool isPass
    {
        get{return action == KickType.PASS;}
    }
    public bool isDribble
    {
        get { return action == KickType.DRIBBLE; }
    }


    public int fullTime
    {
        // Second-half times are offset by 45, so time 10 gives 55.
        get {
            if (isFirstHalf) return time;
            else return 45 + time;
        }
    }
}
