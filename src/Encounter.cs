/*
 * Builds the fixture list for each league and answers which teams meet in a given round. Fixture
 * templates are read once per league index from an XML resource chosen by the league's team count
 * and cached in _dic. The second half of the season mirrors the first with the sides swapped.
 * Template entries are 1-based positions that getEncounterList turns into team ids through the
 * current save's team status list for that league.
 */
using UnityEngine;
using XmlParser;
using System.Collections.Generic;
using System;

public class EncounterUtil
{
    private static Dictionary<string, List<List<EncounterConfVO>>> _dic;

    public static void initEncounterConf(string leagueIndex)
    {
        if (_dic == null)
        {
            _dic = new Dictionary<string,List<List<EncounterConfVO>>>();
        }
        if (!_dic.ContainsKey(leagueIndex))
        {
            _dic[leagueIndex] = new List<List<EncounterConfVO>>();
        }
        else {
            // A league already parsed is not loaded again.
            return;
        }
        int teamNum = LeagueConfProxy.instance.getLeagueVOByIndex(leagueIndex).teamNum;
        string xmlString = Resources.Load<TextAsset>("conf/league/encounters_" + teamNum).text;
        XMLParser parser = new XMLParser();
        XMLNode root = parser.Parse(xmlString);
        XMLNodeList rs = root.GetNodeList("Rounds>0>R");
        for (int i = 0, imax = rs.Count; i < imax; i++)
        {
            XMLNode node = rs[i] as XMLNode;
            List<EncounterConfVO> curList = new List<EncounterConfVO>();
            for (int j = 1; j <= teamNum / 2; j++)
            {
                // Each match is text of two 1-based team positions joined by '#', for example
                // "3#7".
                string text = node.GetValue("t" + j + ">0>_text");
                string[] teams = text.Split('#');
                EncounterConfVO vo = new EncounterConfVO();
                vo.team1Index = int.Parse(teams[0]);
                vo.team2Index = int.Parse(teams[1]);
                curList.Add(vo);
            }
            _dic[leagueIndex].Add(curList);
        }

        // With 20 teams, i runs from 20 to 38 and firstIndex from 0 to 18, so 19 mirrored rounds
        // are appended and the first of them repeats round 1 with team1 and team2 swapped.
        for (int i = teamNum; i <= (teamNum - 1) * 2; i++)
        {
            int firstIndex = i - (teamNum - 1) - 1;
            List<EncounterConfVO> firstList = _dic[leagueIndex][firstIndex];
            List<EncounterConfVO> temp2 = new List<EncounterConfVO>();
            firstList.ForEach(p =>
            {
                EncounterConfVO vo = new EncounterConfVO();
                vo.team1Index = p.team2Index;
                vo.team2Index = p.team1Index;
                temp2.Add(vo);
            });
            _dic[leagueIndex].Add(temp2);
        }
    }

    public static List<EncounterVO> getEncounterList(int round, string leagueIndex)
    {
        initEncounterConf(leagueIndex);
        LeagueStatusVO statusVO = CookieForLeague.currentLeagueData;
        if (round > _dic[leagueIndex].Count)
        {
            return new List<EncounterVO>();
        }
        // round is 1-based; rounds past the end return an empty list above.
        List<EncounterConfVO> list = _dic[leagueIndex][round - 1];
        List<EncounterVO> res = new List<EncounterVO>();
        list.ForEach(p =>
        {
            EncounterVO vo = new EncounterVO();
            // Position p maps to the team at index p - 1 in that league's status list, so fixtures
            // follow that list's order.
            List<TeamStatusVO> ts = statusVO.teamsStatus[leagueIndex];
            vo.team1 = ts[p.team1Index - 1].id;
            vo.team2 = ts[p.team2Index - 1].id;
            res.Add(vo);
        });

        return res;
    }

    public static int getOpponentTeam(int team, int round, string leagueIndex)
    {
        EncounterVO vo = getEncounterVO(team, round,leagueIndex);
        if (vo == null)
        {
            return 0;
        }
        // Returns 0 when the round has no fixtures or the team is not in any of them.
        return team == vo.team1 ? vo.team2 : vo.team1;
    }

    public static EncounterVO getEncounterVO(int team, int round, string leagueIndex)
    {
        List<EncounterVO> list = getEncounterList(round,leagueIndex);
        if (list.Count <= 0)
        {
            return null;
        }
        EncounterVO findVO = list.Find(p => p.team1 == team || p.team2 == team);
        return findVO;
    }
}

public class EncounterVO
{
    public int team1;
    public int team2;
}
public class EncounterConfVO
{
    public int team1Index;
    public int team2Index;
}
