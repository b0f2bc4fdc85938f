/*
 * Fills one leaderboard row from the TeamStatusVO in data: position, nickname, played, won, drawn,
 * lost, goals for and against, goal difference and points. It also tints the player's own team and
 * shows StatisticsUtil's up and down markers.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeagueLeaderBoardRender : ARender
{
    protected override void refreshView()
    {
        base.refreshView();
        LeagueStatusVO vo = CookieForLeague.currentLeagueData;
        TeamStatusVO tvo = data as TeamStatusVO;
        // renderOrder is zero-based, so the first row shows 1.
        transform.Find("Panel/info/orderTxt").GetComponent<Text>().text = (renderOrder + 1).ToString();
        transform.Find("Panel/info/nameTxt").GetComponent<Text>().text = TeamsConfigProxy.instance.getTeamVOByID(tvo.id).nick;
        int totalRound = LeagueConfProxy.instance.getLeagueVOByIndex(tvo.leagueIndex).totalRounds;
        // Matches played is the round before the current one, capped at the league's total. Round
        // 5 shows 4, and round 32 in a 30-round league shows 30.
        transform.Find("Panel/pTxt").GetComponent<Text>().text = Mathf.Min(totalRound, vo.round - 1).ToString();
        transform.Find("Panel/wTxt").GetComponent<Text>().text = tvo.win.ToString();
        transform.Find("Panel/dTxt").GetComponent<Text>().text = tvo.draw.ToString();
        transform.Find("Panel/lTxt").GetComponent<Text>().text = tvo.lose.ToString();
        transform.Find("Panel/gfTxt").GetComponent<Text>().text = tvo.goals.ToString();
        transform.Find("Panel/gaTxt").GetComponent<Text>().text = tvo.beGoals.ToString();
        transform.Find("Panel/gdTxt").GetComponent<Text>().text = (tvo.goals - tvo.beGoals).ToString();
        transform.Find("Panel/ptsTxt").GetComponent<Text>().text = tvo.points.ToString();

        transform.Find("Panel").GetComponent<Image>().color = tvo.id == vo.myTeam ? new Color(46 / 255f, 233 / 255f, 0f) : Color.white;
        // Both markers stay hidden in round 1.
        transform.Find("Panel/info/up").gameObject.SetActive(StatisticsUtil.isInUpgrade(tvo.id) && vo.round>1);
        transform.Find("Panel/info/down").gameObject.SetActive(StatisticsUtil.isInDegrade(tvo.id) && vo.round > 1);
    }
}
