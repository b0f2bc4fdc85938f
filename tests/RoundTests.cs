/*
 * Tests of a league round in a stored career. The constructor saves a new career with its unread
 * welcome mail and clears the current league, so every test starts from that saved copy. Some
 * tests drive the UI: Continue on the start menu, then the hub, match simulation and result views.
 * They check both the in-memory league data and the copy read back from the slot. Other tests call
 * the round logic directly: table update, end-of-round handling and shot-chance placement.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : GameTest
{
	const string slot = "NEW_LEAGUE_DATA1";
	/// <summary>
	/// Passed to initLeague as the player's team, then used to look up its fixture and its table
	/// entry.
	/// </summary>
	const int myTeam = 15;

	// A new career in slot 1 with its welcome mail, made as the slot list makes it, before the start menu reads it.
	public RoundTests()
	{
		CookieForLeague.getLeagueData(slot);
		WorldSimulator.initLeague(0, myTeam, "Kim");
		CookieForLeague.setCurrentLeauge(0);
		new HandleMailCommand().excute(false);
		CookieForLeague.createLeagueData(CookieForLeague.currentLeagueData, slot);
		// Tests that need the league in memory without going through the start menu call
		// setCurrentLeauge(0) themselves.
		CookieForLeague.clearCurrentLeagueData();
	}

	// Start menu, Continue: the hub of the new career.
	Transform openHub()
	{
		start();
		click(root("StartPageView").transform.Find("continueBtn"));
		Engine.Run(2f);
		return root("LeagueMainView(Clone)").transform;
	}

	static TeamStatusVO team(LeagueStatusVO data, int id)
	{
		// teamsStatus is keyed by league index, so the team's league is found first and then its
		// entry by id; Find gives null if the id is not in that list.
		return data.teamsStatus[WorldSimulator.getTeamLeagueIndex(id)].Find(p => p.id == id);
	}

	[Fact]
	public void ARoundPlayedFromTheHubEndsOnTheHubAtTheNextRound()
	{
		Transform hub = openHub();
		LeagueStatusVO data = CookieForLeague.currentLeagueData;
		Assert.Equal(LM.getText("round_", 1), hub.Find("Panel/nextMatch/info/timeTxt").GetComponent<Text>().text);
		// Taken before the match, so the final balance can be checked as this plus salary, goal
		// awards and assist awards.
		int coins = data.coin;

		// The new career's mail is unread: the hint comes first, then the match.
		click(hub.Find("Panel/nextMatch/info/playBtn"));
		click(root("MailHintView(Clone)").transform.Find("Panel/continueBtn"));
		Engine.Run(3f);
		Transform match = root("MatchSimulateView(Clone)").transform;
		// The kick-off row of the commentary names both teams.
		EncounterVO e = EncounterUtil.getEncounterVO(myTeam, 1, data.myTeamStatus.leagueIndex);
		string kickOff = match.Find("Panel/mask/scroll/list").GetComponentInChildren<MatchEventRender>().transform.Find("Panel/descTxt").GetComponent<Text>().text;
		Assert.Contains(TeamsConfigProxy.instance.getTeamVOByID(e.team1).name, kickOff);
		Assert.Contains(TeamsConfigProxy.instance.getTeamVOByID(e.team2).name, kickOff);

		click(match.Find("Panel/skipBtn"));
		// Read right after the skip and kept for checking points, goals and coins once the round
		// has ended.
		MatchResult result = match.GetComponent<MatchSimulator>().result;
		waitFor(() => root("MyMatchResultView(Clone)") != null, "the result of my match");
		waitForSave();
		Engine.Run(1.5f);
		Transform mine = root("MyMatchResultView(Clone)").transform;
		// After a second the ad button that doubles the coins shows beside the total.
		Assert.True(mine.Find("Panel/total/coin/adBtn").gameObject.activeSelf);
		click(mine.Find("Panel/bottom/closeBtn"));
		waitForSave();
		Engine.Run(1f);
		click(root("AllMatchResultView(Clone)").transform.Find("Panel/continueBtn"));
		Engine.Run(1f);
		click(root("LeagueNewsView(Clone)").transform.Find("Panel/okBtn"));
		Engine.Run(2f);

		hub = root("LeagueMainView(Clone)").transform;
		Assert.Equal(LM.getText("round_", 2), hub.Find("Panel/nextMatch/info/timeTxt").GetComponent<Text>().text);
		Assert.Equal(2, data.round);
		// One below the maximum, because starting the match cost one energy.
		Assert.Equal(EnergyControler.MAX_ENERGY - 1, data.energy);
		TeamStatusVO me = team(data, myTeam);
		Assert.Equal(1, me.playedRound);
		// A win gives 3 points, a draw 1 and a loss 0; for example, a 1-1 draw expects 1.
		Assert.Equal(result.isWin(myTeam) ? 3 : result.isDraw(myTeam) ? 1 : 0, me.points);
		Assert.Equal(result.team1 == myTeam ? result.team1Goals : result.team2Goals, me.goals);
		Assert.Equal(coins + data.myContract.salary + data.myContract.goalAward * result.playerGoals + data.myContract.assitAward * result.assist, data.coin);

		// Reading the slot again shows the round's changes were written to the save, not only held
		// in memory.
		LeagueStatusVO saved = CookieForLeague.getLeagueData(slot);
		Assert.Equal(2, saved.round);
		Assert.Equal(EnergyControler.MAX_ENERGY - 1, saved.energy);
		Assert.Equal(me.points, team(saved, myTeam).points);
		Assert.Equal(data.coin, saved.coin);
	}

	[Fact]
	public void AMatchAppliedToTheTableGivesTheWinnerThreePointsAndBothTeamsTheirGoals()
	{
		CookieForLeague.setCurrentLeauge(0);
		LeagueStatusVO data = CookieForLeague.currentLeagueData;
		// Index 1 picks the second fixture of round 1, so neither team has to be the player's.
		EncounterVO e = EncounterUtil.getEncounterList(1, data.myTeamStatus.leagueIndex)[1];
		MatchResult r = new MatchResult();
		r.team1 = e.team1;
		r.team2 = e.team2;
		r.team1Goals = 1;
		r.team2Goals = 3;

		// With 1-3, the home side gets 0 points, 1 goal and 3 conceded, and the away side the
		// reverse with 3 points.
		new UpdateLeagueStatusCommand().excute(r, data);

		TeamStatusVO home = team(data, e.team1);
		TeamStatusVO away = team(data, e.team2);
		Assert.Equal(0, home.points);
		Assert.Equal(3, away.points);
		Assert.Equal(1, home.goals);
		Assert.Equal(3, home.beGoals);
		Assert.Equal(3, away.goals);
		Assert.Equal(1, away.beGoals);
		Assert.Equal(1, home.playedRound);
		Assert.Equal(1, away.playedRound);
	}

	[Fact]
	public void ARoundsEndAdvancesTheRoundAndSimulatesEveryOtherFixtureOfIt()
	{
		start();
		CookieForLeague.setCurrentLeauge(0);
		LeagueStatusVO data = CookieForLeague.currentLeagueData;
		string league = data.myTeamStatus.leagueIndex;
		EncounterVO mine = EncounterUtil.getEncounterVO(myTeam, 1, league);
		MatchResult r = new MatchResult();
		r.team1 = mine.team1;
		r.team2 = mine.team2;
		r.team1Goals = 2;
		// team2Goals stays at its default 0, so the player's fixture ends 2-0, as checked below.
		bool called = false;

		HandleEndOfRoundThread.run(r, 1, () => called = true);
		// The end of round finishes through the callback, so the flag is polled rather than
		// checked at once.
		waitFor(() => called, "the end of the round");
		waitForSave();

		Assert.Equal(2, data.round);
		Assert.Equal(1, data.totalWeeks);
		foreach (KeyValuePair<string, List<TeamStatusVO>> l in data.teamsStatus)
			foreach (TeamStatusVO t in l.Value)
				Assert.Equal(1, t.playedRound);
		// Results are stored under round 2, the round after the one ended, and one per round-1
		// fixture, the player's included.
		List<MatchResult> results = WorldSimulator.getMatchResults(2, league);
		Assert.Equal(EncounterUtil.getEncounterList(1, league).Count, results.Count);
		MatchResult mineBack = results.Find(p => p.team1 == mine.team1);
		Assert.Equal(mine.team2, mineBack.team2);
		Assert.Equal(2, mineBack.team1Goals);
		Assert.Equal(0, mineBack.team2Goals);
		Assert.Single(data.records);
		Assert.Equal(2, CookieForLeague.getLeagueData(slot).round);
	}

	[Fact]
	public void AMatchCostsOneEnergyAndNoneLeftOpensTheEnergyViewInstead()
	{
		Transform hub = openHub();
		LeagueStatusVO data = CookieForLeague.currentLeagueData;
		// With every mail read, Play skips the mail hint and goes straight to the energy check.
		data.mails.ForEach(p => p.readed = true);
		// MAX_ENERGY single costs empty a full bar to 0.
		for (int i = 0; i < EnergyControler.MAX_ENERGY; i++)
			EnergyControler.instance.costOneEnergy(false);

		click(hub.Find("Panel/nextMatch/info/playBtn"));
		Engine.Run(1.5f);
		Transform add = root("AddEnergyView(Clone)").transform;
		Assert.Equal("0/" + EnergyControler.MAX_ENERGY, add.Find("Panel/energyTxt").GetComponent<Text>().text);
		Assert.Null(root("MatchSimulateView(Clone)"));
		Assert.Equal(0, data.energy);
		click(add.Find("Panel/closeBtn"));

		// Refilled to full, so the next Play can spend one and leave MAX_ENERGY - 1.
		EnergyControler.instance.addEnergy(EnergyControler.MAX_ENERGY, false);
		click(hub.Find("Panel/nextMatch/info/playBtn"));
		waitForSave();
		Assert.Equal(EnergyControler.MAX_ENERGY - 1, EnergyControler.instance.currentEnergy);
		Assert.Equal(EnergyControler.MAX_ENERGY - 1, CookieForLeague.getLeagueData(slot).energy);
		Engine.Run(1.5f);
		Assert.NotNull(root("MatchSimulateView(Clone)"));
		Assert.Null(root("LeagueMainView(Clone)"));
	}

	// A shot chance near the goal gets the teammate it asks for, with the ball in the middle columns too.
	[Fact]
	public void ANearShotChanceGetsTheTeammateItAsksFor()
	{
		// A fresh LevelData on each of the 100 runs keeps friends from carrying over, so each run
		// must place exactly one teammate on its own.
		for (int i = 0; i < 100; i++)
		{
			LevelData data = new LevelData();
			new PlayerPosForShoot(1, 1, data, PlayerPosForShoot.BALL_DIS_NEAR, true);
			Assert.Single(data.friends);
		}
	}
}
