using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// LeagueScene's start: a new career (no league data) opens the league tutorial and training started from
/// the start menu goes back to that menu; otherwise the hub opens, unless a match or the replay list kept
/// across KickScene shows itself again.
/// </summary>
public class InitLeagueScene : MonoBehaviour
{
	void Start()
	{
		if (MatchSimulator.instance != null || ReplayView.instance != null)
		{
			return;
		}
		if (CookieForLeague.currentLeagueData == null)
		{
			// Training started from the start menu has no league to come back to.
			if (GameSession.mode == GameMode.ACADEMY)
			{
				SceneManager.LoadScene("StartScene");
			}
			else
			{
				LeagueTutoView.create();
			}
		}
		else
		{
			LeagueMainView.create();
		}
	}
}
