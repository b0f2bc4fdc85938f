using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ChallengeTests : GameTest
{
	static void tap(GameObject g)
	{
		g.GetComponent<Button>().onClick.Invoke();
		Engine.Frame();
	}

	void newGame()
	{
		start();
		tap(root("StartPageView").transform.Find("newBtn").gameObject);
		Engine.Run(3f);
	}

	// A shot as the player takes it: a pull on the pitch from the ball away from where the shot is
	// to go, then a tap on the middle of the close-up ball (the lower middle of the screen).
	static void shoot(Vector3 shotTo, float pull)
	{
		Camera cam = InitScene.instance.enableCam.GetComponent<Camera>();
		Vector3 ball = root("Ball").transform.position;
		Vector3 dir = shotTo - ball;
		dir.y = 0;
		drag(cam.WorldToScreenPoint(ball), cam.WorldToScreenPoint(ball - dir.normalized * pull));
		Engine.Run(0.5f);
		drag(new Vector3(640, 180, 0), new Vector3(640, 180, 0));
	}

	// The ball flies until the kick ends.
	static void kick(Vector3 shotTo, float pull)
	{
		shoot(shotTo, pull);
		for (int i = 0; i < 300 && !GameSession.instance.isEnd; i++)
			Engine.Frame();
		Assert.True(GameSession.instance.isEnd);
	}

	[Fact]
	public void TheMissionListShowsThePagesAndStartsTheFirst()
	{
		start();
		tap(root("StartPageView").transform.Find("StartView/challengeBtn").gameObject);
		Engine.Run(1f);
		Transform list = root("ChooseMissionView(Clone)").transform.Find("Panel/mask/list");
		Assert.Equal(2, list.childCount);
		for (int i = 0; i < 2; i++)
		{
			Transform page = list.GetChild(i);
			Assert.Equal((i + 1).ToString(), page.Find("Panel/lvTxt").GetComponent<Text>().text);
			Assert.False(page.Find("Panel/star1").gameObject.activeSelf);
			Assert.Equal(i == 0 ? Color.white : Color.gray, page.Find("Panel").GetComponent<Image>().color);
		}
		// Page 2 is locked until page 1 has a star: the tap is refused.
		tap(list.GetChild(1).gameObject);
		Engine.Run(2f);
		Assert.NotNull(root("ChooseMissionView(Clone)"));
		tap(list.GetChild(0).gameObject);
		Engine.Run(3f);
		Assert.Null(root("ChooseMissionView(Clone)"));
		Assert.NotNull(InitScene.instance);
		Assert.Equal(GameMode.CHALLANGE, GameSession.mode);
		Assert.Equal(1, GameSession.level);
		Assert.Equal(GameSession.maxLife, GameSession.instance.life);
	}

	[Fact]
	public void ADragAimedAtTheGoalScoresAndMovesToTheNextLevel()
	{
		newGame();
		Assert.Equal(1, GameSession.level);
		InitScene scene = InitScene.instance;
		Assert.Same(scene.forwardCam, scene.enableCam);
		kick(new Vector3(0, 0, 52.5f), 5f);
		Assert.True(GameSession.instance.isWin);
		Vector3 ball = root("Ball").transform.position;
		Assert.True(ball.z > 52.5f && Mathf.Abs(ball.x) < Door.doorW / 2);
		Assert.Equal(GameSession.maxLife, GameSession.instance.life);
		// The kicker's shot hands him over to one celebration, not two.
		Engine.Run(1f);
		Assert.Single(root("Player(Clone)").transform.GetComponents<BaseAI>());
		Engine.Run(3f);
		Assert.Equal(2, GameSession.level);
		Assert.NotSame(scene, InitScene.instance);
		Assert.Equal("2", root("UI").transform.Find("ChallengeProgress/levelTxt").GetComponent<Text>().text);
	}

	[Fact]
	public void ADragAimedWideMissesAndCostsALife()
	{
		newGame();
		// Twelve metres right of the goal's middle, well outside the post.
		kick(new Vector3(12f, 0, 52.5f), 5f);
		Assert.False(GameSession.instance.isWin);
		Assert.True(GameSession.instance.isLose);
		Assert.Equal(GameSession.maxLife - 1, GameSession.instance.life);
		Engine.Run(3f);
		// Level 1 is a tutorial level: it starts again and gives the life back.
		Assert.Equal(1, GameSession.level);
		Assert.Equal(GameSession.maxLife, GameSession.instance.life);
	}

	[Fact]
	public void AShotStraightAtTheKeeperIsSavedAndDoesNotScore()
	{
		newGame();
		// Level 3: the keeper alone, eight metres out.
		GameSession.level = 3;
		SceneManager.LoadScene("KickScene");
		Engine.Run(3f);
		shoot(new Vector3(0, 0, 52.5f), 5f);
		GameObject keeper = root("Keeper");
		for (int i = 0; i < 150 && !GameSession.instance.hitKeeper; i++)
			Engine.Frame();
		// The low save turns the keeper's own collider off: the pose he shows stops the ball.
		Assert.True(GameSession.instance.hitKeeper);
		Assert.False(keeper.GetComponent<Collider>().enabled);
		Engine.Run(3f);
		Assert.False(GameSession.instance.isWin);
		Assert.True(root("Ball").transform.position.z < 50f);
	}
}
