/*
 * Builds a history record of the finished season from the current career state and the standings
 * orders that StatisticsUtil holds at that moment.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakeHistroyVOUtil
{
    public MakeHistroyVOUtil()
    {

    }

    public static HistroyVO make(LeagueStatusVO statusVO)
    {
        HistroyVO hv = new HistroyVO();
        hv.roundRecords = new List<RoundRecords>();
        // The new list refers to the same RoundRecords objects as statusVO.records.
        statusVO.records.ForEach(p => hv.roundRecords.Add(p));
        hv.team = statusVO.myTeam;
        hv.leagueIndex = statusVO.myLeagueIndex;
        hv.season = statusVO.season;
        hv.diffculty = statusVO.difficulty;
        hv.playerName = statusVO.myPlayerName;
        hv.assistOrder = StatisticsUtil.assistOrder;
        hv.scorerOrder = StatisticsUtil.scorerOrder;
        hv.teamOrder = StatisticsUtil.teamOrder;
        hv.bestTrainGoals = statusVO.bestTrainGoals;
        hv.finishContract = statusVO.finishContract;
        hv.year = statusVO.year;
        hv.age = statusVO.age;
        // Reached through myTeamStatus, which throws if myLeagueIndex is not in teamsStatus.
        hv.points = statusVO.myTeamStatus.points;
        return hv;
    }




}
