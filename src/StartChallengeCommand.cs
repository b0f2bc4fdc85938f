/*
 * Starts challenge mode at a page's first level by resetting life, replay and result state in
 * GameSession, then loads KickScene: directly if it has loaded before, otherwise behind a loading
 * screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartChallengeCommand
{
	public StartChallengeCommand()
		: base()
	{
	}

	public void excute(int pageID)
	{
		List<LevelData> dataByPage = LevelManager.instance.getDataByPage(pageID);
		GameSession.mode = GameMode.CHALLANGE;
		// An empty page list throws here, so the page needs at least one level.
		GameSession.level = dataByPage[0].level;
		GameSession.resetLife();
		GameSession.canUseForceLevel = false;
		GameSession.isReplay = false;
		GameSession.challengeResult = new List<bool>();
		if (GameSession.kickSceneLoadedBefore)
		{
			SceneManager.LoadScene("KickScene");
		}
		else
		{
			StageLoading.create(string.Empty);
			// The async load starts 0.1 seconds after the loading screen is created.
			DelayCall.call(delegate(object p)
			{
				SceneManager.LoadSceneAsync("KickScene");
			}, 0.1f, null);
			GameSession.kickSceneLoadedBefore = true;
		}
	}
}
