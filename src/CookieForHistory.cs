/*
 * Saves and loads a per-slot list of history records as a single serialized PlayerPrefs string,
 * keyed by a fixed prefix plus the slot index.
 */
using UnityEngine;
using System.Collections.Generic;

public class CookieForHistory {

		private static string HISTORY_PREFIX="HISTORY_PREFIX_";

		public static List<HistroyVO> getHistory(int slotDex){
				
				string date = PlayerPrefs.GetString(HISTORY_PREFIX+slotDex);

				// An unset or deleted slot yields an empty list rather than null.
				if(string.IsNullOrEmpty(date)){
						return new List<HistroyVO>();
				}

				// The cast uses as, so a deserialized object of any other type comes back as null.
				return SeralizeUtil.DeserializeObject(date,typeof(List<HistroyVO>)) as List<HistroyVO>;
		}

		public static void setHistory(int slotDex, List<HistroyVO> list){
				string date = SeralizeUtil.SerializeObject(list,typeof(List<HistroyVO>));
				PlayerPrefs.SetString(HISTORY_PREFIX+slotDex,date);
		}

		public static void delete(int slotDex){
				PlayerPrefs.DeleteKey(HISTORY_PREFIX+slotDex);
		}

}

/// <summary>
/// Serializable record stored in the history lists; any field that is not set keeps the default
/// shown.
/// </summary>
[System.Serializable]
public class HistroyVO{

	public int team=0;
	public string playerName;
	public int season;
	public int teamOrder;
	public int scorerOrder;
	public int assistOrder;
	public int bestTrainGoals;
	public int year=0;
	public int age=0;
	public int points=0;
	public string leagueIndex;
	public bool finishContract=false;

	public System.Collections.Generic.List<RoundRecords> roundRecords = new System.Collections.Generic.List<RoundRecords> ();

	public int diffculty=1;
	public int trainTimes=1;

}
