using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AcademyTests : GameTest
{
	void goAcademy()
	{
		start();
		Button b = root("StartPageView").transform.Find("StartView/academyBtn").GetComponent<Button>();
		b.onClick.Invoke();
		Engine.Run(1f);
	}

	static string text(string rootName, string path)
	{
		return root(rootName).transform.Find(path).GetComponent<Text>().text;
	}

	// One kick as the player takes it: a drag on the pitch from the ball away from where the shot
	// goes, then a tap on the close-up ball (the lower middle of the screen), then the flight until
	// the kick ends and the scene goes on.
	static void kick(Vector3 shotTo, float pull, float tapY)
	{
		Camera cam = InitScene.instance.enableCam.GetComponent<Camera>();
		Vector3 ball = root("Ball").transform.position;
		Vector3 dir = shotTo - ball;
		dir.y = 0;
		drag(cam.WorldToScreenPoint(ball), cam.WorldToScreenPoint(ball - dir.normalized * pull));
		Engine.Run(0.5f);
		drag(new Vector3(640, tapY, 0), new Vector3(640, tapY, 0));
		for (int i = 0; i < 300 && !GameSession.instance.isEnd; i++)
			Engine.Frame();
		Assert.True(GameSession.instance.isEnd);
		Engine.Run(3f);
	}

	[Fact]
	public void TheStartMenusAcademyCountsAGoalAndMovesOn()
	{
		goAcademy();
		Assert.Equal(GameMode.ACADEMY, GameSession.mode);
		Assert.Equal(1, GameSession.level);
		Assert.Equal("x5", text("UI", "ArcadeLifePanel/txt"));
		Assert.Equal("0", text("UI", "ArcadeTxt/txt"));
		// Inside the right post, struck a little below the middle so that it rises over the keeper.
		kick(new Vector3(2.8f, 0, 52.5f), 4f, 160);
		Assert.Equal(1, GameSession.goalNum);
		Assert.Equal("1", text("UI", "ArcadeTxt/txt"));
		Assert.Equal(2, GameSession.level);
		Assert.Null(root("ArcadeResultView(Clone)"));
	}

	[Fact]
	public void KicksThatAllMissEndInTheResultAfterTheAcademysLives()
	{
		goAcademy();
		int lives = GameSession.maxLife;
		Assert.Equal("x" + lives, text("UI", "ArcadeLifePanel/txt"));
		for (int k = 1; k <= lives; k++)
		{
			Assert.Null(root("ArcadeResultView(Clone)"));
			// Square across the pitch, away from the goal.
			Vector3 ball = root("Ball").transform.position;
			kick(ball + Vector3.left * 20f, 7f, 180);
			Assert.Equal(lives - k, GameSession.instance.life);
		}
		GameObject result = root("ArcadeResultView(Clone)");
		Assert.NotNull(result);
		Assert.Equal("0", text("ArcadeResultView(Clone)", "Panel/goalTxt"));
		Assert.Equal("x0", text("UI", "ArcadeLifePanel/txt"));
		Assert.Equal(0, GameSession.goalNum);

		// Training started from the start menu has no league: its OK goes back to the start menu.
		click(result.transform.Find("Panel/okBtn"));
		Engine.Run(2f);
		Assert.NotNull(root("StartPageView"));
		Assert.Null(root("LeagueTutoView(Clone)"));
	}
}
