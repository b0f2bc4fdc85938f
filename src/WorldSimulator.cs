/*
 * Manages the stored league state. It builds a new league in a save slot, applies the player's
 * match and quick-simulates the other fixtures of a round, answers season-end questions, and rolls
 * the season over with promotion and relegation. Most methods read and change
 * CookieForLeague.currentLeagueData in place. Standings live in teamsStatus, a dictionary that
 * maps a league index to that league's TeamStatusVO list; each key starts with a nation ID before
 * '_'.
 */
using UnityEngine;
using System.Collections.Generic;
public class WorldSimulator  {

	static char hen = '_';

	/// <summary>
	/// Each invalid argument (a team ID that is not positive, an empty player name, a slot outside
	/// LEAGUE_DATA_NAMES) logs a warning and returns before any stored data is touched.
	/// </summary>
	public static void initLeague(int saveSlotID,int teamID,string myPlayerName){
		
		if( teamID <= 0){
			Debug.LogWarning("inaviable team id "+teamID);
			return;
		}
		if( string.IsNullOrEmpty(myPlayerName)){
			Debug.LogWarning("inaviable playerName "+myPlayerName);
			return;
		}
		if( saveSlotID < 0 || saveSlotID >= CookieForLeague.LEAGUE_DATA_NAMES.Count){
			Debug.LogWarning("inaviable saveSlotID "+saveSlotID);
			return;
		}
		// list holds the slot's storage name, which is passed to CookieForLeague.delete and then
		// to createLeagueData at the end.
		string list = CookieForLeague.getNameBySlotIndex(saveSlotID);
		LeagueStatusVO vo = new LeagueStatusVO();
		vo.saveSlotID = saveSlotID;
		//指当前赛季序号，从1开始
		System.DateTime d = System.DateTime.Now;
		vo.date = d.Month + "/" + d.Day + "/" + d.Year;
		vo.season = 1;
		//指当前轮次，从1开始
		vo.round = 1;
		//指用户选择的球队ID
		vo.myTeam = teamID;
		vo.myPlayerName = myPlayerName;
		//指用户初始化的联赛编号
		vo.myLeagueIndex = TeamsConfigProxy.instance.getTeamVOByID(teamID).initLeagueIndex;
		// The contract is generated for the chosen team's starting league index, the same value
		// stored in myLeagueIndex.
		vo.myContract = new ContractGenerator().generate(teamID,TeamsConfigProxy.instance.getTeamVOByID(teamID).initLeagueIndex);
		//指转会费，合同生成后给用户做为初始金币阿
		vo.coin = vo.myContract.transterFee;
		//指联赛初始年份,用作日期计算
		vo.startYear = 2017;
		//指玩家个人简历数据结构
		vo.skill = new PlayerSkillVO();
		//指联赛每轮赛事数据
		CookieForHistory.setHistory(vo.saveSlotID,new List<HistroyVO>());
		vo.records = new List<RoundRecords>();
		vo.energy = 5;
		vo.goalAttempt = 0;
		vo.finalAwardGot = false;
		//bug 1475258437 - 刚刚初始化，训练科目状态一直显示可训练，主菜单训练科目显示可以训练，但实际点击已经训练过
		System.TimeSpan t = System.DateTime.Now - System.DateTime.Parse("1970-1-1");
		// 86400 minus 300 is subtracted from the current seconds count, so the last training reads
		// as 86100 seconds old: a day less five minutes.
		vo.lastTrainTime = t.TotalSeconds - (24 * 60 * 60) + 15 * 20;//day_tick
		initTeamStatus(vo);
		CookieForLeague.delete(list,saveSlotID);
		CookieForLeague.createLeagueData(vo,list);
		Debug.Log(">>>>>>>>>>>>>>>>>>>>>> init league " + vo.myPlayerName);
	}

	/// <summary>
	/// Groups every configured team under its initial league index, creating a league's list the
	/// first time one of its teams appears, and gives each team zeroed standings.
	/// </summary>
	public static void initTeamStatus(LeagueStatusVO vo){
		vo.teamsStatus = new Dictionary<string,List<TeamStatusVO>>();
		TeamsConfigProxy.instance.getTeamList().ForEach (delegate(TeamVO p) {
			string leagueIndex = p.initLeagueIndex;
			if( !vo.teamsStatus.ContainsKey(leagueIndex)){
				vo.teamsStatus[leagueIndex] = new List<TeamStatusVO>();
			}
			TeamStatusVO s = new TeamStatusVO();
			s.leagueIndex = leagueIndex;
			s.id = p.id;
			resetTeamStatusVO(s);
			vo.teamsStatus[leagueIndex].Add(s);
		});
	}

	/// <summary>
	/// Zeroes a team's standings and sizes its goal and assist lists to its attacking and midfield
	/// rosters, one zero per player; three attackers give aiPlayerGoals = [0, 0, 0]. It is reused
	/// at season end.
	/// </summary>
	static void resetTeamStatusVO(TeamStatusVO s){
		//指胜、负、平
		s.draw = 0;
		s.win = 0;
		s.lose = 0;
		//指这个球队进球数和丢球数
		s.goals = 0;
		s.beGoals = 0;
		//指球队已进行的比赛场次
		s.playedRound = 0;
		//指球队的每场赛事结果缓存
		s.simpleRoundRecords = new List<SimpleRoundRecords>();

		//指攻击球员进球清单 - 非明星球员
		s.aiPlayerGoals = new List<int>();
		TeamsConfigProxy.instance.getTeamVOByID(s.id).attackPlayers.ForEach(delegate(string pp) {
			s.aiPlayerGoals.Add(0);
		});
		//指中场非明星球员助攻清单
		s.aiPlayerAssits = new List<int>();
		TeamsConfigProxy.instance.getTeamVOByID(s.id).middlePlayers.ForEach(delegate(string pp) {
			s.aiPlayerAssits.Add(0);
		});
	}

	public static void simulateToMyStartRound(){
	}

	/// <summary>
	/// Returns the first league whose key's nation ID matches the team's and whose list holds the
	/// team, or string.Empty. For a key "3_1", only a nation-3 team is looked for.
	/// </summary>
	public static string getTeamLeagueIndex(int team){
		LeagueStatusVO vo = CookieForLeague.currentLeagueData;
		foreach(var leagueIndex in vo.teamsStatus.Keys){
			int nationID = TeamsConfigProxy.instance.getTeamVOByID(team).nationID;
			int leagueNationID = int.Parse(leagueIndex.Split(hen)[0]);
			if( nationID != leagueNationID){
				continue;
			}
			int idx = vo.teamsStatus[leagueIndex].FindIndex(delegate(TeamStatusVO p) {
				return p.id == team;
			});
			if( idx >= 0){
				return leagueIndex;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Quick-simulates each fixture of the round in every league, at that league's difficulty, and
	/// applies each result through UpdateLeagueStatusCommand.
	/// </summary>
	public static void handleRestTeamsResults(int round){
		LeagueStatusVO status = CookieForLeague.currentLeagueData;
		int myTeam = status.myTeam;
		foreach(string key in status.teamsStatus.Keys){
			int difficulty = LeagueConfProxy.instance.getLeagueVOByIndex(key).difficulty;
			List<EncounterVO> list = EncounterUtil.getEncounterList(round,key);
			foreach(EncounterVO e in list){
				// The player's match is skipped because handleMyResult applies the real result.
				if( e.team1 == myTeam || e.team2 == myTeam){
					continue;
				}
				MatchResult mr = QuickSimulateMatchUtil.getResult(e.team1,e.team2,difficulty);
				UpdateLeagueStatusCommand c = new UpdateLeagueStatusCommand();
				c.excute(mr,status);
			}
		}
	}

	/// <summary>
	/// Returns early on a null result, missing league data or a round past the season end;
	/// otherwise it updates standings, appends a RoundRecords entry and spends the shot attempts
	/// the match used.
	/// </summary>
	public static void handleMyResult(MatchResult myMatchResult,int round){
		if( myMatchResult == null){
			return;
		}
		LeagueStatusVO status = CookieForLeague.currentLeagueData;
		if( status == null){
			Debug.LogWarning(" fatal error , data is broken !");
			return;
		}
		if(isSeasonEnd(round,status.myTeamStatus.leagueIndex)){
			Debug.LogWarning("round is bigger than maxRounds "+round);
			return;
		}

		int myTeam = status.myTeam;
		UpdateLeagueStatusCommand c = new UpdateLeagueStatusCommand();
		c.excute(myMatchResult,status);

		RoundRecords r = new RoundRecords();
		r.playerGoals = myMatchResult.playerGoals;
		r.playerMiss = myMatchResult.playerMiss;
		r.freeKickGoal = myMatchResult.freeKickGoal;
		r.freeKickMiss = myMatchResult.freeKickMiss;
		r.keyGoals = myMatchResult.keyGoal;
		r.assist = myMatchResult.assist;
		r.passFail = myMatchResult.passFail;
		r.passSucess = myMatchResult.passSucess;
		r.dribbleSuccess = myMatchResult.dribbleSucess;
		r.dribbleFail = myMatchResult.dribbleFail;
		r.isStarMan = myMatchResult.isManOfMatch;

		r.myTeam = myTeam;
		r.opponentTeam =  myMatchResult.team1 == myTeam	? myMatchResult.team2 : myMatchResult.team1;
		r.isHome = myMatchResult.team1 == myTeam;
		r.round = round;
		// A win gives 3 points, a draw 1 and a loss 0.
		if( myMatchResult.isWin(myTeam)){
			r.points = 3;
		}
		if( myMatchResult.isLose(myTeam)){
			r.points = 0;
		}
		if( myMatchResult.isDraw(myTeam)){
			r.points = 1;
		}
		r.myTeamGoals = myMatchResult.team1 == myTeam	? myMatchResult.team1Goals : myMatchResult.team2Goals;
		r.opponentGoals = myMatchResult.team1 == myTeam ? myMatchResult.team2Goals : myMatchResult.team1Goals;
		status.records.Add(r);

		//每场比赛只可以进行gameAttempt次射门练习
		status.goalAttempt -= myMatchResult.usedGoalAttemptNum;
		// 2 attempts left minus 3 used gives 0, not -1.
		if( status.goalAttempt < 0){
			status.goalAttempt = 0;
		}
		LeagueClothesSession.myKit = LeagueClothesSession.enemeyKit = 0;
	}
	/// <summary>
	/// Rebuilds the previous round's results for one league from each team's cached records,
	/// keeping only home records so each match appears once.
	/// </summary>
	public static List<MatchResult> getMatchResults(int round ,string leagueIndex){
		LeagueStatusVO vo = CookieForLeague.currentLeagueData;

		List<TeamStatusVO> list = vo.teamsStatus[leagueIndex];
		List<MatchResult> result = new List<MatchResult>();
		for(int i=0 ;i < list.Count ;i++){
			// For round 5, a team needs at least 4 records, and index 3, the fourth, is read.
			if( round -1 > list[i].simpleRoundRecords.Count){
				continue;
			}
			//当前轮次，从1开始
			SimpleRoundRecords rr = list[i].simpleRoundRecords[round -2];
			if( !rr.isHome){
				continue;
			}
			MatchResult mr = new MatchResult();
			mr.team1 = rr.myTeam;
			mr.team2 = rr.opponentTeam;
			mr.team1Goals = rr.myTeamGoals;
			mr.team2Goals =  rr.opponentGoals;
			result.Add(mr);
		}
		return result;
	}	

	/// <summary>
	/// With 38 total rounds, round 38 is still played and round 39 ends the season.
	/// </summary>
	public static bool isSeasonEnd(int round ,string leagueIndex){
		return round >= LeagueConfProxy.instance.getLeagueVOByIndex(leagueIndex).totalRounds + 1;
	}

	/// <summary>
	/// True only when every league has ended at this round, so shorter leagues wait for the longest
	/// one; it is also true when there are no leagues.
	/// </summary>
	public static bool isAllLeagueEnd(int round){
		LeagueStatusVO vo = CookieForLeague.currentLeagueData;
		foreach(string key in vo.teamsStatus.Keys){
			if(!isSeasonEnd(round,key)){
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Records history, moves promoted and relegated teams, rebuilds each league with reset
	/// standings, checks team counts, then starts the next season on the pending contract's team
	/// and saves.
	/// </summary>
	public static void handleEndOfSeason(){
		recordMyHistroy();

		LeagueStatusVO statusVO = CookieForLeague.currentLeagueData;
		List<TeamStatusVO> allTeamStatus = new List<TeamStatusVO> ();
		foreach(string key in statusVO.teamsStatus.Keys){
			List<TeamStatusVO> status = statusVO.teamsStatus[key];
			for(int i =0 ;i < status.Count ;i++){
				// A promoted or relegated team takes its current league's up or down index; any
				// other team keeps its own.
				if( StatisticsUtil.isInUpgrade(status[i].id)){
					status[i].leagueIndex = LeagueConfProxy.instance.getLeagueVOByIndex(status[i].leagueIndex).upLeagueIndex;
					if(Application.isEditor){
						Debug.Log("upgrade - "+TeamsConfigProxy.instance.getTeamVOByID(status[i].id).name+" > "+status[i].leagueIndex);
					}
				}else if( StatisticsUtil.isInDegrade(status[i].id)){
					status[i].leagueIndex = LeagueConfProxy.instance.getLeagueVOByIndex(status[i].leagueIndex).downLeagueIndex;
					if(Application.isEditor){
						Debug.Log("degrade - "+TeamsConfigProxy.instance.getTeamVOByID(status[i].id).name+" > "+status[i].leagueIndex);
					}
				}else{
					status[i].leagueIndex = status[i].leagueIndex;
				}
				allTeamStatus.Add(status[i]);
			}
		}

		// The keys are copied so that the loop does not enumerate the dictionary it writes to;
		// each list is emptied and then refilled from allTeamStatus.
		List<string> copy = new List<string>(statusVO.teamsStatus.Keys);
		foreach(string key in copy){
			statusVO.teamsStatus[key] = new List<TeamStatusVO>();
		}
		allTeamStatus.ForEach(delegate(TeamStatusVO p) {
			List<TeamStatusVO> atr = statusVO.teamsStatus[p.leagueIndex];
			resetTeamStatusVO(p);
			atr.Add(p);
		});
		foreach(string key in statusVO.teamsStatus.Keys){
			// A count that differs from the configured teamNum logs an error and stops before the
			// season and contract change, with the lists already rebuilt.
			if( statusVO.teamsStatus[key].Count != LeagueConfProxy.instance.getLeagueVOByIndex(key).teamNum){
				Debug.LogError("致命错误 "+key +"中球队数量错误 "+statusVO.teamsStatus[key].Count +"/"+LeagueConfProxy.instance.getLeagueVOByIndex(key).teamNum);
				return;
			}
		}

		// nextContract must be set here, since the new team and its league come from it.
		int nextTid = statusVO.nextContract.team;
		//调整赛季数/周次到新赛季
		statusVO.season ++;
		statusVO.round = 1;
		//指用户选择的球队ID
		statusVO.myTeam = nextTid;
		//指用户初始化的联赛编号
		statusVO.myLeagueIndex = getTeamLeagueIndex(nextTid);
		statusVO.records.Clear();
		//指玩家当前可能更换的球队
		statusVO.expectTeams.Clear();
		//指当前收到的邮件
		statusVO.mails.Clear();
		//指选项数据结构缓存
		statusVO.pendingContracts.Clear();

		//下一个合约替换当前合约
		statusVO.myContract = statusVO.nextContract.contract.clone();
		statusVO.nextContract = null;

		//年初重置最终奖励金
		statusVO.finalAwardGot = false;
		//	刚签完合同 - 还没结束第一个赛季
		statusVO.finishContract = false;

		statusVO.coin += statusVO.myContract.transterFee;
		Debug.Log(">>> new season "+statusVO.season+"  with team:"+statusVO.myTeam);

		new HandleMailCommand().excute(false);
		//批量保存
		CookieForLeague.saveCurrentLeague(true);
	}

	/// <summary>
	/// Runs only once round has passed the league's totalRounds; an existing entry for the same
	/// season is overwritten, not duplicated.
	/// </summary>
	static void recordMyHistroy(){
		LeagueStatusVO vo = CookieForLeague.currentLeagueData;
		if( vo.round <= LeagueConfProxy.instance.getLeagueVOByIndex(vo.myTeamStatus.leagueIndex).totalRounds){
			Debug.LogWarning("season "+vo.season +" is in round "+vo.round +" ,cant start next season");
			return;
		}
		HistroyVO hv = MakeHistroyVOUtil.make(vo);
		
		List<HistroyVO> list = CookieForHistory.getHistory(CookieForLeague.currentLeagueData.saveSlotID);
		int i = list.FindIndex(delegate(HistroyVO pp) {
			return pp.season == hv.season;
		});
		if( i >= 0){
			list[i] = hv;
			Debug.LogWarning("histroy repeat "+hv.season);
		}else{
			list.Add(hv);
		}		
		CookieForHistory.setHistory(vo.saveSlotID,list);
	}
}
