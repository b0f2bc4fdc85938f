/*
 * Chooses a news headline about the player's league season and fills in its text. getEnableNews
 * reads the season record in a LeagueStatusVO, the streak counts from the five get*Rounds helpers
 * and ranking values from StatisticsUtil, and adds the ID of every headline whose condition holds.
 * It then drops the ID returned last time, prefers high-priority IDs, and picks one at random.
 * getStrByID turns that ID into text from a per-language XML file that is parsed once and cached
 * until reset is called. The single shared instance keeps both that cache and the last chosen ID
 * across calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using XmlParser;

public class NewsLangConfig
{
    /// <summary>
    /// Created on first access to instance and reused afterwards, so _lastID and the parsed XML
    /// persist between calls.
    /// </summary>
    private static NewsLangConfig _instance;
    public NewsLangConfig()
    {
       
    }
    public static NewsLangConfig instance
    {
        get
        {
            if (_instance == null)
            {
				_instance = new NewsLangConfig();
			}
			return _instance;
		}
	}

    /// <summary>
    /// Returns the filled-in text of one headline. It returns null when no condition matches once
    /// the previous pick is excluded, or when the chosen ID has no entry in the language file.
    /// Example: with one record that is a win with 2 player goals, ID 2 is the only high-priority
    /// match, so it is returned unless it was the last one shown.
    /// </summary>
    public string getEnableNews(LeagueStatusVO vo)
    {
        RoundRecords lastRecord = null;
        // winRounds holds the winning streak and goalRounds holds the scoring streak, matching
        // the counts shown in the headline text.
        int winRounds = getWinRounds(vo);
        int goalRounds = getGoalRounds(vo);
        int unGoalRounds = getUnGoalRounds(vo);
        int unWinRounds = getUnWinRounds(vo);
        int drawRounds = getDrawRounds(vo);
        // These ranking values are read from StatisticsUtil as they stand at call time; this
        // method does not update them.
        int teamOrder = StatisticsUtil.teamOrder;
        bool isTopScorer = StatisticsUtil.isTopScorer;
        bool isTopScorerInTeam = StatisticsUtil.isTopScorerInTeam;
        int assistOrder = StatisticsUtil.assistOrder;
        // Goal difference of the latest match, own goals minus opponent goals. It stays 0 when
        // there are no records, so the checks below that use it without a lastRecord test cannot
        // fire for an empty season.
        int teamGoals = 0;

        if (vo.records.Count > 0) {
            lastRecord = vo.records[vo.records.Count-1];
            teamGoals = lastRecord.myTeamGoals - lastRecord.opponentGoals;
        }
        
        

        // Each matching condition adds one candidate. IDs built with true as the second argument
        // are high priority and win over the rest in the pick below. The order of the checks does
        // not change the outcome, since the choice among candidates is random.
        List<NewsWithPriority> arr = new List<NewsWithPriority>();
        // With no records every other check is false, because they need lastRecord, a streak above
        // 0 or a nonzero goal difference. ID 1 is therefore the only candidate.
        if (vo.records.Count == 0)
        {
            arr.Add(new NewsWithPriority(1,true));
        }
        if (lastRecord != null && vo.records.Count == 1 && lastRecord.points == 3 && lastRecord.playerGoals > 0)
        {
            arr.Add(new NewsWithPriority(2,true));
        }
        if (lastRecord != null && lastRecord.points == 3 && lastRecord.playerGoals > 0)
        {
            arr.Add(new NewsWithPriority(3));
        }
        if (lastRecord != null && lastRecord.playerGoals > 3)
        {
            arr.Add(new NewsWithPriority(4));
        }
        if (lastRecord != null && lastRecord.playerGoals == 3)
        {
            arr.Add(new NewsWithPriority(5));
        }
        // These are exact streak values, so 3, 5 and 8 consecutive wins each add their ID only in
        // the round the streak reaches that count. Streaks longer than 8 go to ID 22.
        if (winRounds == 3)
        {
            arr.Add(new NewsWithPriority(6));
        }
        if (winRounds == 5)
        {
            arr.Add(new NewsWithPriority(7));
        }
        if (winRounds == 8)
        {
            arr.Add(new NewsWithPriority(8));
        }
        if (lastRecord != null && winRounds >=2 && lastRecord.playerGoals > 0 && vo.records.Count >= 5 && vo.playerGoals >= 5)
        {
            arr.Add(new NewsWithPriority(9));
        }
        // vo.playerGoals is compared with vo.round, not with the last record. At round 6 this
        // needs at least 9 goals (6 * 1.5).
        if (lastRecord != null && winRounds >= 2 && vo.round >= 6 && vo.playerGoals >= vo.round * 1.5f)
        {
            arr.Add(new NewsWithPriority(10));
        }
        if (lastRecord != null && winRounds >= 2 && vo.round >= 10 && vo.playerGoals >= vo.round)
        {
            arr.Add(new NewsWithPriority(11));
        }
        if (lastRecord != null && lastRecord.points == 3 && lastRecord.playerGoals >= 4)
        {
            arr.Add(new NewsWithPriority(12));
        }
        if (lastRecord != null && teamOrder <= 1 && lastRecord.playerGoals > 0 && vo.round >= 8)
        {
            arr.Add(new NewsWithPriority(13));
        }
        if (lastRecord != null && goalRounds >= 3 && lastRecord.playerGoals > 0 && vo.round >= 8)
        {
            arr.Add(new NewsWithPriority(14));
        }
        if (lastRecord != null && teamGoals >= 3 && lastRecord.playerGoals > 0 && vo.round >= 4)
        {
            arr.Add(new NewsWithPriority(15));
        }
        if (lastRecord != null && goalRounds == 2 && lastRecord.playerGoals > 0)
        {
            arr.Add(new NewsWithPriority(16));
        }
        if (lastRecord != null && goalRounds == 3 && lastRecord.playerGoals > 0)
        {
            arr.Add(new NewsWithPriority(17));
        }
        if (lastRecord != null && goalRounds == 4 && lastRecord.playerGoals > 0)
        {
            arr.Add(new NewsWithPriority(18));
        }
        // The Count >= 6 test must stay ahead of the indexing. It short-circuits before
        // records[Count - 2] and records[Count - 3] are read, which would throw with fewer than 3
        // records. ID 19 is added when the player scored now after no goals in the two matches
        // before.
        if (lastRecord != null && lastRecord.playerGoals > 0 && vo.records.Count >= 6 && (vo.records[vo.records.Count - 2].playerGoals + vo.records[vo.records.Count-3].playerGoals == 0))
        {
            arr.Add(new NewsWithPriority(19));
        }
        if (lastRecord != null && lastRecord.points == 3 && lastRecord.playerGoals > 0)
        {
            arr.Add(new NewsWithPriority(20));
        }
        if (goalRounds > 5)
        {
            arr.Add(new NewsWithPriority(21));
        }
        if (winRounds > 8)
        {
            arr.Add(new NewsWithPriority(22));
        }
        if (lastRecord != null && vo.records.Count >= 8 && lastRecord.playerGoals > 0 && isTopScorer)
        {
            arr.Add(new NewsWithPriority(23));
        }
        if (lastRecord != null && vo.records.Count >= 8 && lastRecord.playerGoals == 0 && isTopScorer)
        {
            arr.Add(new NewsWithPriority(24));
        }
        // Count >= 4 guards the two look-back indexes in the same way. The condition is a win
        // after two matches with no points.
        if (lastRecord != null && vo.records.Count >= 4 && lastRecord.points == 3 && (vo.records[vo.records.Count - 2].points + vo.records[vo.records.Count - 3].points == 0))
        {
            arr.Add(new NewsWithPriority(25));
        }
        if (lastRecord != null && lastRecord.playerGoals > 0 && lastRecord.points == 3)
        {
            arr.Add(new NewsWithPriority(26));
        }
        if (lastRecord != null && vo.records.Count >= 5 && lastRecord.playerGoals > 0 && !isTopScorer && isTopScorerInTeam)
        {
            arr.Add(new NewsWithPriority(27));
        }
        if (lastRecord != null && vo.records.Count >= 9 && lastRecord.playerGoals > 0 && isTopScorerInTeam)
        {
            arr.Add(new NewsWithPriority(28));
        }
        if (lastRecord != null && lastRecord.playerGoals > 0 && lastRecord.assist > 0 && lastRecord.points == 3)
        {
            arr.Add(new NewsWithPriority(29));
        }
        if (lastRecord != null && vo.records.Count == 1 && lastRecord.points == 3 && lastRecord.playerGoals == 0)
        {
            arr.Add(new NewsWithPriority(100, true));
        }
        if (lastRecord != null && vo.records.Count == 1 && lastRecord.points != 3 && lastRecord.playerGoals > 0)
        {
            arr.Add(new NewsWithPriority(101, true));
        }
        if (lastRecord != null && lastRecord.points != 3 && lastRecord.playerGoals > 0) {
            arr.Add(new NewsWithPriority(102));
        }
        if (lastRecord != null && lastRecord.points != 3 && lastRecord.playerGoals == 0 && vo.records.Count >= 2) {
            arr.Add(new NewsWithPriority(103));
        }
        if (lastRecord != null && unGoalRounds == 2 && vo.round >= 3 && lastRecord.assist == 0 && lastRecord.points != 3) {
            arr.Add(new NewsWithPriority(104));
        }
        if (lastRecord != null && unGoalRounds == 3 && lastRecord.assist == 0 && lastRecord.points != 3) {
            arr.Add(new NewsWithPriority(105));
        }
        if (lastRecord != null && unGoalRounds == 4 && lastRecord.assist == 0 && lastRecord.points != 3) {
            arr.Add(new NewsWithPriority(106));
        }
        // These streak-only checks need no lastRecord test, since every streak helper returns 0
        // for an empty list.
        if (unWinRounds == 2 && teamOrder != 1) {
            arr.Add(new NewsWithPriority(107));
        }
        if (unWinRounds == 3 && teamOrder != 1)
        {
            arr.Add(new NewsWithPriority(108));
        }
        if (unWinRounds == 4 && teamOrder != 1)
        {
            arr.Add(new NewsWithPriority(109));
        }
        if (lastRecord != null && lastRecord.points == 1) {
            arr.Add(new NewsWithPriority(110));
        }
        if (teamGoals <= -3)
        {
            arr.Add(new NewsWithPriority(111));
        }
        if (lastRecord != null && lastRecord.points == 3 && lastRecord.playerGoals == 0 && unGoalRounds <= 1)
        {
            arr.Add(new NewsWithPriority(112));
        }
        if (lastRecord != null && vo.records.Count >= 8 && lastRecord.points == 0 && teamOrder > 5)
        {
            arr.Add(new NewsWithPriority(113));
        }
        if (unWinRounds >= 5  && teamOrder > 5)
        {
            arr.Add(new NewsWithPriority(114));
        }
        if (unGoalRounds >= 6)
        {
            arr.Add(new NewsWithPriority(115));
        }
        if (drawRounds >= 2)
        {
            arr.Add(new NewsWithPriority(116));
        }
        if (lastRecord != null && vo.records.Count == 1 && lastRecord.points == 0 && lastRecord.playerGoals == 0 && lastRecord.assist <= 1)
        {
            arr.Add(new NewsWithPriority(117));
        }
        if (lastRecord != null && lastRecord.points == 1 && lastRecord.myTeamGoals == 0 && vo.records.Count >= 2 && teamGoals >= -2)
        {
            arr.Add(new NewsWithPriority(118));
        }
        if (lastRecord != null && vo.records.Count >= 8 && lastRecord.points == 0 && StatisticsUtil.isInDegrade(vo.myTeam))
        {
            arr.Add(new NewsWithPriority(119));
        }
        if (lastRecord != null && vo.difficulty < 5 && vo.records.Count >= 10 && lastRecord.points != 3 && teamOrder > 5)
        {
            arr.Add(new NewsWithPriority(120));
        }
        if (lastRecord != null && vo.records.Count > 1 && lastRecord.points == 3 && lastRecord.playerGoals == 0 && lastRecord.assist > 0)
        {
            arr.Add(new NewsWithPriority(122));
        }
        if (lastRecord != null && vo.records.Count > 1 && lastRecord.points != 3 && lastRecord.playerGoals == 0 && lastRecord.assist > 0)
        {
            arr.Add(new NewsWithPriority(123));
        }
        if (lastRecord != null && vo.records.Count >= 8 && lastRecord.playerGoals == 0 && lastRecord.assist > 0 && assistOrder > 0 && assistOrder <= 3)
        {
            arr.Add(new NewsWithPriority(124));
        }
        if (lastRecord != null && lastRecord.points != 0 && lastRecord.playerGoals < 3 && lastRecord.assist >= 3) { 
            arr.Add(new NewsWithPriority(125));
        }
        // Removes the ID returned by the previous call so the same headline is not picked twice in
        // a row.
        arr = arr.FindAll(p => p.id != _lastID);
        // When nothing is left, _lastID is cleared to -1. The next call may then pick any ID
        // again, including the one just filtered out.
        if (arr.Count == 0) {
            _lastID = -1;
            return null;
        }
        // If any high-priority candidate survived, the random pick is limited to those; otherwise
        // every candidate is eligible. Random.Range with int arguments excludes the upper bound,
        // so the index stays within 0..Count-1.
        List<NewsWithPriority> list1 = arr.FindAll(p => p.highPriority==true);
        if (list1.Count == 0) list1 = arr;
        NewsWithPriority newsp = list1[UnityEngine.Random.Range(0, list1.Count)];
        // _lastID is stored before the text lookup, so it changes even if getStrByID then returns
        // null for a missing entry.
        _lastID = newsp.id;
        return getStrByID(newsp.id, vo);
    }
    /// <summary>
    /// ID returned by the last call to getEnableNews, or -1 when there is none to exclude.
    /// </summary>
    private int _lastID = -1;
    /// <summary>
    /// Drops the cached XML so that the next getStrByID loads and parses the file again under the
    /// current LM.currentLangName. _lastID is kept.
    /// </summary>
    public void reset() {
        _root = null;
    }
    /// <summary>
    /// Parsed root of the news file; null until the first lookup or after reset.
    /// </summary>
    private XMLNode _root;
    /// <summary>
    /// Streak counts are recomputed here from vo because only the ID is passed in. They feed the
    /// #cw#, #cg#, #ucw#, #ucg# and #cd# placeholders.
    /// </summary>
    private string getStrByID(int id, LeagueStatusVO vo) {
        int goalRounds = getGoalRounds(vo);
        int winRounds = getWinRounds(vo);
        int unGoalRounds = getUnGoalRounds(vo);
        int unWinRounds = getUnWinRounds(vo);
        int drawRounds = getDrawRounds(vo);
        int assistOrder = StatisticsUtil.assistOrder;

		// Loads conf/league/news_ plus the language name from Resources once and caches the parse.
		// The file used is the one for the language current at load time.
		if (_root == null)
		{
			string lang = "news_" + LM.currentLangName;
			string str = Resources.Load<TextAsset>("conf/league/"+ lang).text;
			XMLParser parser = new XMLParser();	
			XMLNode root = parser.Parse(str);
			_root = root;
		}
        string content = string.Empty;
        // Looks up the entry for this ID. An ID with no lang<id> node yields null, which
        // getEnableNews passes on as if no news were available.
        XMLNode node = _root.GetNode("News>0>lang"+id+">0");
        if (node != null)
        {
            content = node.GetValue("_text");
        }
        else { 
            return null; 
        }
        string teamName = TeamsConfigProxy.instance.getTeamVOByID(vo.myTeam).name;
        string opponentName = string.Empty;
        // Per-match placeholders are filled only when there is a latest record. For an empty
        // season they stay in the text as written, and #1# becomes an empty string.
        if (vo.records.Count > 0) {
            RoundRecords lastRecord = vo.records[vo.records.Count - 1];
            opponentName = TeamsConfigProxy.instance.getTeamVOByID(lastRecord.opponentTeam).name;
            
            content = content.Replace("#g#",lastRecord.playerGoals + "");
            content = content.Replace("#ag#", vo.playerGoals + "");
            content = content.Replace("#tg0#",lastRecord.myTeamGoals  +"");
            content = content.Replace("#tg1#",lastRecord.opponentGoals + "");
            content = content.Replace("#a#",lastRecord.assist + "");
            content = content.Replace("#ao#",assistOrder + "");

        }
        content = content.Replace("#0#",teamName);
        content = content.Replace("#1#",opponentName);
        content = content.Replace("#p#",vo.myPlayerName);
        content = content.Replace("#age#",vo.age+"");
        // #r# shows vo.round minus one, so round 6 prints 5.
        content = content.Replace("#r#",(vo.round-1)+"");
        content = content.Replace("#cw#",winRounds +"");
        content = content.Replace("#cg#",goalRounds +"");
        content = content.Replace("#ucw#",unWinRounds+"");
        content = content.Replace("#ucg#",unGoalRounds+"");
        content = content.Replace("#cd#",drawRounds+"");
        content = content.Replace("#o#",StatisticsUtil.teamOrder+"");
        return content;
    }

    /// <summary>
    /// Counts consecutive wins (3 points) backward from the latest record and stops at the first
    /// other result. Example: points 3, 0, 3, 3 from oldest to newest give 2; an empty list gives
    /// 0.
    /// </summary>
    private int getWinRounds(LeagueStatusVO vo) {
        int i = 0;
        for (int j = vo.records.Count - 1; j >= 0; j--) {
            if (vo.records[j].points == 3)
            {
                i++;
            }
            else { 
                break;
            }
        }
        return i;
    }
    /// <summary>
    /// Same backward scan, counting trailing matches in which the player scored at least once.
    /// </summary>
    private int getGoalRounds(LeagueStatusVO vo)
    {
        int i = 0;
        for (int j = vo.records.Count - 1; j >= 0; j--)
        {
            if (vo.records[j].playerGoals > 0)
            {
                i++;
            }
            else
            {
                break;
            }
        }
        return i;
    }
    /// <summary>
    /// Counterpart of getGoalRounds, counting trailing matches where the player did not score. For
    /// any non-empty list, exactly one of the two is 0.
    /// </summary>
    private int getUnGoalRounds(LeagueStatusVO vo)
    {
        int i = 0;
        for (int j = vo.records.Count - 1; j >= 0; j--)
        {
            if (vo.records[j].playerGoals == 0)
            {
                i++;
            }
            else
            {
                break;
            }
        }
        return i;
    }
    /// <summary>
    /// Counts trailing non-wins, so draws and losses both extend it. With points 3, 1, 0 it gives
    /// 2, while getWinRounds gives 0.
    /// </summary>
    private int getUnWinRounds(LeagueStatusVO vo)
    {
        int i = 0;
        for (int j = vo.records.Count - 1; j >= 0; j--)
        {
            if (vo.records[j].points != 3)
            {
                i++;
            }
            else
            {
                break;
            }
        }
        return i;
    }
    /// <summary>
    /// Counts trailing draws only (1 point); a loss ends this count, unlike getUnWinRounds.
    /// </summary>
    private int getDrawRounds(LeagueStatusVO vo) {
        int i = 0;
        for (int j = vo.records.Count - 1; j >= 0; j--)
        {
            if (vo.records[j].points == 1)
            {
                i++;
            }
            else
            {
                break;
            }
        }
        return i;
    }
}
/// <summary>
/// Candidate headline: id selects the lang&lt;id&gt; entry in the news file, and highPriority
/// candidates take precedence in getEnableNews.
/// </summary>
public class NewsWithPriority
{
    public int id;
    public bool highPriority;
    public NewsWithPriority(int id,bool highPriority=false) { 
        this.id = id;
        this.highPriority = highPriority;
    }
}
