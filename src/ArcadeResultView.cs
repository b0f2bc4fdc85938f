using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Result of an academy (training) run once its lives are gone: the goals scored and the best run.
/// A run with a league keeps a new best; the daily run (not practice) pays one coin a goal.
/// </summary>
public class ArcadeResultView : MonoBehaviour {

	public Text goalTxt;
	public Text bestTxt;
	public Text coinTxt;

	public static ArcadeResultView create()
	{
		GameObject uiRes = Resources.Load<GameObject>("ui/ArcadeResultView");
		GameObject go = GameObject.Instantiate(uiRes) as GameObject;
		return go.GetComponent<ArcadeResultView>();
	}

	void Start () {
		int goals = GameSession.goalNum;
		int coins = 0;
		LeagueStatusVO statusVO = CookieForLeague.currentLeagueData;
		if (statusVO != null)
		{
			// A new best is kept in practice too, as CheckIsGameOver announces it.
			if (goals > statusVO.bestTrainGoals)
			{
				statusVO.bestTrainGoals = goals;
			}
			if (!LeagueSession.instance.isPracticeForCoinKick)
			{
				coins = goals;
				CoinUtil.changeCoin(coins, false);
			}
			CookieForLeague.saveCurrentLeague(true);
		}
		goalTxt.text = goals.ToString();
		bestTxt.text = "BEST:" + (statusVO != null ? statusVO.bestTrainGoals : goals);
		coinTxt.text = "+" + coins;
		SoundManager.playSound(SoundManager.instance.dong);
	}

	public void onOk()
	{
		SoundManager.playSound(SoundManager.instance.btnClickSound);
		SceneManager.LoadScene("LeagueScene");
	}
}
