/*
 * Lists the teams that pass a set of filters. It gathers the teams of allowed leagues from the
 * saved league data, then keeps those that pass isTeamEnable, a difficulty window, an alternating
 * difficulty rule and a pending-contract check.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContractUtil {

	/// <summary>
	/// Maps each team id to its league key; it is rebuilt on every getEnableTeams call.
	/// </summary>
	private static Dictionary<int, string> dic;

	public static List<TeamVO> getEnableTeams() {
		dic = new Dictionary<int, string>();
		LeagueStatusVO statusVO = CookieForLeague.currentLeagueData;
		int myDifficulty = LeagueConfProxy.instance.getLeagueVOByIndex(statusVO.myLeagueIndex).difficulty;
		List<TeamVO> list = new List<TeamVO>();

		// The order of the dictionary keys decides the list order, and with it which teams get
		// even or odd positions below.
		foreach (string key in statusVO.teamsStatus.Keys) {
			string league = key;
			if (!isEnableLeague(league, false)) {
				continue;
			}
			List<TeamStatusVO> teamsStatus = statusVO.teamsStatus[league];
			teamsStatus.ForEach((p) => {
				dic[p.id] = league;
				list.Add(TeamsConfigProxy.instance.getTeamVOByID(p.id));
			});
		}


		// dex advances for every team that reaches the parity check, rejected or not. With my
		// difficulty 2 and candidates at 2, 3, 3, 2: 0 keeps the 2, 1 keeps the 3, 2 rejects the 3
		// (needs equal), and 3 rejects the 2 (needs 3). At the maximum difficulty, odd positions
		// accept either allowed level.
		int dex = 0;


		List<TeamVO> arr = list.FindAll((p) =>{
			if (!isTeamEnable(p.id)) {
				return false;
			}
			int difficulty = LeagueConfProxy.instance.getLeagueVOByIndex(dic[p.id]).difficulty;
			//不能超过我的联赛
			if (difficulty - myDifficulty > 1) {
				return false;
			}
			if (difficulty < myDifficulty) {
				return false;
			}
			//如果是欧冠一或者以上，就比我高一级或者相等
			if (dex++ % 2 == 0) {//相等
				if (difficulty != myDifficulty) {
					return false;
				}
			} else {//比我高一级，如果我是最大的话，就相等吧
				if (myDifficulty < LeagueConfProxy.instance.maxDifficulty && difficulty - myDifficulty != 1) {
					return false;
				}
			}


			// Teams that already have a pending contract are left out.
			if (statusVO.pendingContracts.Find((q) => {
				return q.team == p.id;
			}) != null) {
				return false;
			}
			return true;
		});
		return arr;
	}



	//单纯的是否合法，不管是否lastLeagueWon
	public static bool isEnableLeague(string leagueIndex, bool allowLowerLeague) {
		LeagueStatusVO statusVO = CookieForLeague.currentLeagueData;
		//不能超过我的联赛
		int myDifficulty = LeagueConfProxy.instance.getLeagueVOByIndex(statusVO.myLeagueIndex).difficulty;
		int difficulty = LeagueConfProxy.instance.getLeagueVOByIndex(leagueIndex).difficulty;
		if (difficulty - myDifficulty > 1) {
			return false;
		}
		if (difficulty < myDifficulty && !allowLowerLeague) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Rejects the player's own team and any team whose needPlayerLevel is above
	/// ExpUtil.currentLevel.
	/// </summary>
	public static bool isTeamEnable(int teamID) {
		LeagueStatusVO statusVO = CookieForLeague.currentLeagueData;
		if (teamID == statusVO.myTeamStatus.id) {
			return false;
		}
		if (ExpUtil.currentLevel < TeamsConfigProxy.instance.getTeamVOByID(teamID).needPlayerLevel) {
			return false;
		}
		return true;
	}
}
