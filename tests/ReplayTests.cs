using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ReplayTests : GameTest
{
	const string slot = "NEW_LEAGUE_DATA1";

	public ReplayTests()
	{
		newCareer();
	}

	// A new career in slot 1 with its welcome mail, made as the slot list makes it, before the start menu reads it.
	static void newCareer()
	{
		freshProgram();
		CookieForLeague.getLeagueData(slot);
		WorldSimulator.initLeague(0, 15, "Kim");
		CookieForLeague.setCurrentLeauge(0);
		new HandleMailCommand().excute(false);
		CookieForLeague.createLeagueData(CookieForLeague.currentLeagueData, slot);
		CookieForLeague.clearCurrentLeagueData();
	}

	static void touch(Vector3 from, Vector3 to, float seconds)
	{
		int frames = System.Math.Max(1, (int)System.Math.Round(seconds * 30));
		Engine.SetPointer(from.x, from.y, true);
		Engine.Frame();
		for (int i = 1; i <= frames; i++)
		{
			Vector3 p = Vector3.Lerp(from, to, i / (float)frames);
			Engine.SetPointer(p.x, p.y, true);
			Engine.Frame();
		}
		Engine.SetPointer(to.x, to.y, false);
		Engine.Frame();
	}

	// A kick at the goal as the player takes it: a drag on the pitch from the ball away from the goal, then, after the
	// run-up, taps a little below the middle of the close-up ball (a rising shot, over a low save); frames run until the
	// kick's result.
	static void kick(float runUp)
	{
		Camera cam = InitScene.instance.enableCam.GetComponent<Camera>();
		Vector3 ball = GameObject.FindGameObjectWithTag("ball").transform.position;
		Vector3 dir = GameConfig.doorPos - ball;
		dir.y = 0;
		touch(cam.WorldToScreenPoint(ball), cam.WorldToScreenPoint(ball - dir.normalized * 7f), 0.5f);
		Engine.Run(runUp);
		Vector3 tap = new Vector3(640, 160, 0);
		touch(tap, tap, 0);
		Engine.Run(0.3f);
		touch(tap, tap, 0);
		for (int i = 0; i < 300 && !GameSession.instance.isEnd; i++)
			Engine.Frame();
		Assert.True(GameSession.instance.isEnd);
	}

	// An academy kick from the start menu, recorded by the kick scene's ReplayManager until its session ends.
	ReplayData recordAcademyKick()
	{
		start();
		click(root("StartPageView").transform.Find("StartView/academyBtn"));
		Engine.Run(1f);
		kick(0.5f);
		ReplayData data = ReplayManager.data;
		Engine.Run(2.5f);
		return data;
	}

	static bool? save(ReplayData data)
	{
		bool? saved = null;
		ReplaySaver.create(data, ok => saved = ok);
		Engine.Run(0.5f);
		return saved;
	}

	static void sameObject(ReplayObjectVO a, ReplayObjectVO b)
	{
		if (a == null)
		{
			Assert.Null(b);
			return;
		}
		Assert.Equal(a.pos, b.pos);
		Assert.Equal(a.rotation, b.rotation);
		Assert.Equal(a.aniDex, b.aniDex);
		Assert.Equal(a.aniFrame, b.aniFrame);
		Assert.Equal(a.scaleX, b.scaleX);
	}

	[Fact]
	public void AWonLeagueKickKeptFromItsReplayIsListedAfterARestartAndWatchedOnItsPathThenDeleted()
	{
		start();
		click(root("StartPageView").transform.Find("continueBtn"));
		Engine.Run(2f);
		int slotID = CookieForLeague.currentLeagueData.saveSlotID;
		click(root("LeagueMainView(Clone)").transform.Find("Panel/nextMatch/info/playBtn"));
		click(root("MailHintView(Clone)").transform.Find("Panel/continueBtn"));
		Engine.Run(20f);
		Assert.Equal("KickScene", SceneManager.GetActiveScene().name);
		kick(1.8f);
		Assert.True(GameSession.instance.isWin);
		ReplayData recorded = ReplayManager.data;

		// A won league kick offers its replay; kept from the replay, it goes to a file of the save's slot.
		Engine.Run(2.5f);
		click(root("UI").transform.Find("TouchToContinue/Panel/replayBtn"));
		Engine.Run(2f);
		Assert.True(GameSession.isReplay);
		Transform panel = root("UI").transform.Find("ReplayPanel");
		click(panel.Find("saveBtn"));
		Engine.Run(1f);
		Assert.False(panel.Find("saveBtn").gameObject.activeSelf);
		Assert.Equal(LM.getText("replaySaved"), root("GameHint(Clone)").GetComponentInChildren<Text>().text);
		List<ReplaySimpleData> list = CookieForReplay.getReplayList(slotID);
		Assert.Single(list);
		Assert.Equal(recorded.team1, list[0].team1);
		Assert.Equal(recorded.team2, list[0].team2);

		// Back: the match goes on with the kick's goal.
		click(panel.Find("backBtn"));
		Engine.Run(3f);
		Assert.Equal("LeagueScene", SceneManager.GetActiveScene().name);
		Assert.NotNull(root("MatchSimulateView(Clone)"));

		// A new start of the program: the hub's More, Replays.
		Engine.Reset();
		freshProgram();
		start();
		click(root("StartPageView").transform.Find("continueBtn"));
		Engine.Run(2f);
		click(root("LeagueMainView(Clone)").transform.Find("Panel/btns/moreBtn"));
		Engine.Run(2f);
		click(root("MoreView(Clone)").transform.Find("Panel/replayBtn"));
		Engine.Run(2f);
		Transform view = root("ReplayView(Clone)").transform;
		Assert.Equal(LM.getText("replays") + "(1/" + CookieForLeague.currentLeagueData.maxReplays + ")", view.Find("Panel/top/Text").GetComponent<Text>().text);
		Transform row = view.Find("Panel/mask/list").GetComponentInChildren<ReplayRender>().transform;
		Assert.Equal(TeamsConfigProxy.instance.getTeamVOByID(recorded.team1).name + " - " + TeamsConfigProxy.instance.getTeamVOByID(recorded.team2).name, row.Find("Panel/leagueInfo/Text").GetComponent<Text>().text);

		// Played from the list: the ball goes through the recorded frames in their order to the last one.
		click(row.Find("Panel/control/playBtn"));
		for (int i = 0; i < 60 && (ReplayManager.instance == null || SceneManager.GetActiveScene().name != "KickScene"); i++)
			Engine.Frame();
		ReplayManager replay = ReplayManager.instance;
		Assert.NotNull(replay);
		// Its first frame: the scene's scripts start and the replay begins.
		Engine.Frame();
		Transform ball = GameObject.FindGameObjectWithTag("ball").transform;
		panel = root("UI").transform.Find("ReplayPanel");
		Assert.False(panel.Find("saveBtn").gameObject.activeSelf);
		int at = -1, played = 0;
		for (int i = 0; i < 2 * recorded.frames.Count && !replay.paused; i++)
		{
			Engine.Frame();
			if (at < 0 || recorded.frames[at].ball.pos != ball.position)
				at = recorded.frames.FindIndex(at + 1, f => f.ball.pos == ball.position);
			Assert.True(at >= 0, "frame " + i + ": ball off the recorded path at " + ball.position);
			played++;
			// The camera is switched once on the way.
			if (played == 30)
			{
				Assert.True(root("ReplayCamBack") != null);
				click(panel.Find("camBtn"));
				Assert.Null(root("ReplayCamBack"));
				Assert.NotNull(root("ReplayCamForward"));
			}
		}
		Assert.True(replay.paused);
		Assert.Equal(recorded.frames[recorded.frames.Count - 1].ball.pos, ball.position);
		Assert.Equal(1f, panel.Find("progress").GetComponent<Slider>().value);

		// Back to the list, and the replay deleted.
		click(panel.Find("backBtn"));
		Engine.Run(3f);
		Assert.Equal("LeagueScene", SceneManager.GetActiveScene().name);
		view = root("ReplayView(Clone)").transform;
		click(view.Find("Panel/mask/list").GetComponentInChildren<ReplayRender>().transform.Find("Panel/control/deleteBtn"));
		Engine.Run(2f);
		Assert.Empty(CookieForReplay.getReplayList(slotID));
		Assert.Null(view.Find("Panel/mask/list").GetComponentInChildren<ReplayRender>());
		Assert.Equal(LM.getText("replays") + "(0/" + CookieForLeague.currentLeagueData.maxReplays + ")", view.Find("Panel/top/Text").GetComponent<Text>().text);
	}

	[Fact]
	public void ARecordedKickSavedAndReadBackByCookieForReplayGivesTheSameFramesAndEvents()
	{
		ReplayData data = recordAcademyKick();
		Assert.True(data.frames.Count >= 30);
		Assert.NotEmpty(data.events);

		Assert.True(save(data));
		List<ReplaySimpleData> list = CookieForReplay.getReplayList(data.slot);
		Assert.Single(list);
		ReplayData back = CookieForReplay.loadReplay(list[0].name).data;

		Assert.Equal(data.frames.Count, back.frames.Count);
		for (int i = 0; i < data.frames.Count; i++)
		{
			sameObject(data.frames[i].ball, back.frames[i].ball);
			sameObject(data.frames[i].keeper, back.frames[i].keeper);
			Assert.Equal(data.frames[i].friends.Count, back.frames[i].friends.Count);
			for (int j = 0; j < data.frames[i].friends.Count; j++)
				sameObject(data.frames[i].friends[j], back.frames[i].friends[j]);
			Assert.Equal(data.frames[i].enemeys.Count, back.frames[i].enemeys.Count);
			for (int j = 0; j < data.frames[i].enemeys.Count; j++)
				sameObject(data.frames[i].enemeys[j], back.frames[i].enemeys[j]);
		}
		Assert.Equal(data.events.Count, back.events.Count);
		for (int i = 0; i < data.events.Count; i++)
		{
			Assert.Equal(data.events[i].frame, back.events[i].frame);
			Assert.Equal(data.events[i].type, back.events[i].type);
			Assert.Equal(data.events[i].sound, back.events[i].sound);
			Assert.Equal(data.events[i].soundVol, back.events[i].soundVol);
		}
	}

	[Fact]
	public void ARecordingOfFewerThan30FramesIsNotSaved()
	{
		ReplayData data = recordAcademyKick();
		data.frames.RemoveRange(29, data.frames.Count - 29);

		Assert.False(save(data));
		Assert.Empty(CookieForReplay.getReplayList(data.slot));
		Assert.Empty(Directory.GetFiles(CookieForReplay.folderPath));
	}
}
