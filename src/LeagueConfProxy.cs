/*
 * Parses the league table from the conf/league/leagues XML resource into a dictionary keyed by
 * each league's index string. It builds one LeagueVO per league node and tracks the highest
 * difficulty and round count seen. The shared instance is created lazily, so parsing happens on
 * first access, and all later lookups and lists read that same dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XmlParser;

class LeagueConfProxy
{
	private static LeagueConfProxy _instance;
	private Dictionary<string,LeagueVO> _dic = new Dictionary<string, LeagueVO>();
	private List<string> _leagueList;
	private List<LeagueVO> _leagueVOList;
	private int _maxDifficulty;
	private int _maxRounds;
	public LeagueConfProxy ()
	{
		_dic = new Dictionary<string, LeagueVO>();
		var textAsset = Resources.Load<TextAsset>("conf/league/leagues");
		string xml = textAsset.text;
		XMLParser parser = new XMLParser();
		XMLNode rootNode = parser.Parse(xml);
		XMLNodeList nodeList = rootNode.GetNodeList("Leagues>0>league");
		int len = nodeList.Count;
		XMLNode node;
		LeagueVO vo;
		for (int i = 0; i < len; i++) {
			node = nodeList[i] as XMLNode;
			vo = new LeagueVO();
			vo.name = node.GetValue("name>0>_text");
			vo.index = node.GetValue("index>0>_text");
			// The index must start with a number before its first underscore, so "3_1" gives
			// nation 3; any other form makes int.Parse throw and construction fail.
			vo.nationID = int.Parse(vo.index.Split('_')[0]);
			vo.upLeagueIndex = node.GetValue("upLeagueIndex>0>_text");
			vo.downLeagueIndex = node.GetValue("downLeagueIndex>0>_text");
			vo.teamNum =  int.Parse(node.GetValue("teamNum>0>_text"));
			vo.upTeamNum = int.Parse(node.GetValue("upTeamNum>0>_text"));
			vo.downTeamNum = int.Parse(node.GetValue("downTeamNum>0>_text"));
			vo.totalRounds = int.Parse(node.GetValue("totalRounds>0>_text"));
			vo.difficulty = int.Parse(node.GetValue("difficulty>0>_text"));
			// Both maxima start at 0, so with no leagues or only negative values they stay 0.
			if(vo.difficulty > _maxDifficulty){
				_maxDifficulty = vo.difficulty;
			}
			if(vo.totalRounds > _maxRounds){
				_maxRounds = vo.totalRounds;
			}
			// A repeated index overwrites the earlier league.
			_dic[vo.index] = vo;
		}
	}

	public static LeagueConfProxy instance {
		get {
			if(_instance == null){
				_instance = new LeagueConfProxy();
			}
			return _instance;
		}
	}

	public LeagueVO getLeagueVOByIndex(string leagueIndex){
		// Throws KeyNotFoundException for an index that is not in the file.
		return _dic[leagueIndex];
	}

	public List<string> getLeagueIndexList(){
		// Built once and cached, so every caller shares the same list, in the dictionary's
		// enumeration order.
		if(_leagueList == null){
			_leagueList = new List<string>();
			foreach(LeagueVO vo in _dic.Values){
				_leagueList.Add(vo.index);
			}
		}
		return _leagueList;
	}

	public List<LeagueVO> getLeagueVOList(){
		if(_leagueVOList == null){
			_leagueVOList = new List<LeagueVO>();
			foreach(LeagueVO vo in _dic.Values){
				_leagueVOList.Add(vo);
			}
		}
		return _leagueVOList;
	}

	public int maxDifficulty {
		get{return _maxDifficulty;}
	}

	public int maxRounds {
		get{return _maxRounds;}
	}
}
