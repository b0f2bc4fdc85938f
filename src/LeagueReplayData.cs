/*
 * Holds one replay with a player name and integer status.
 */
using UnityEngine;

public class LeagueReplayData
{
	public ReplayData replay;
	public string playerName;
	public int status;
}
