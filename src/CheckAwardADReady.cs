/*
 * isReady returns false for any status it is given.
 */
using UnityEngine;

public class CheckAwardADReady {


	private static string timeStr = "1970-1-1";


	public static bool isReady (LeagueStatusVO statusVO)
	{ 
		return false;
	}

}
