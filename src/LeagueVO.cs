/*
 * Holds one league's settings, filled from XML by LeagueConfProxy.
 */
using UnityEngine;

public class LeagueVO
{
	public int nationID;
	public string index;
	public int teamNum;
	public string downLeagueIndex;
	public string upLeagueIndex;
	public int totalRounds;
	public int difficulty;
	public string name;
	public int upTeamNum = 3;
	public int downTeamNum = 3;
	
	public LeagueVO ()
	{

	}

	public string nationIcon {
		get {
			// For example, nationID 3 gives "flags/3".
			return "flags/" + nationID;
		}
	}
}
