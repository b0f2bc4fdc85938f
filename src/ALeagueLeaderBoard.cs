/*
 * Base leaderboard component; close and switchLeague are empty virtual hooks for subclasses.
 */
using UnityEngine;

public class ALeagueLeaderBoard : MonoBehaviour {

	public virtual void close(){

	}

	public virtual void switchLeague(string leagueIndex){

	}
}
