/*
 * Loads the match commentary lines for the current language from an XML text resource and hands
 * back one line at random, with team and player names filled in. A single shared instance is built
 * on first access to instance, and its constructor runs setSource, which clears and refills one
 * string list per event kind. The public int constants are indexes into allLangs, so the order of
 * lists in the allLangs initializer must match the constant values. getLang then picks from the
 * list at that index and substitutes the placeholders.
 */
using System.Collections.Generic;
using UnityEngine;
using XmlParser;

class MatchLangConfProxy {
    /// <summary>
    /// Loading happens here, so the first read of instance parses the whole language file before it
    /// returns.
    /// </summary>
    public MatchLangConfProxy(){
        setSource();
    }

    /// <summary>
    /// Each value is a position in allLangs, from 0 to 23. Adding an event kind needs a new
    /// constant, a new list placed at that same position in setSource's initializer, and a block
    /// that reads it.
    /// </summary>
    public const int ATTACK = 0;
    public const int PRE_SHOOT = 1;
    public const int SHOOT = 2;
    public const int SHOOT_GOAL = 3;
    public const int SHOOT_LOSE = 4;
    public const int PENALTY_SHOOT = 5;
    public const int PENALTY_GOAL = 6;
    public const int PENALTY_LOSE = 7;
    public const int FREEKICK_SHOOT = 8;
    public const int PRE_SHOOT_FOR_PENALTY = 9;
    public const int PRE_SHOOT_FOR_FREEKICK = 10;
    public const int PLAYER_SHOOT_LOSE = 11;
    public const int MATCH_START1 = 12;
    public const int MATCH_START2 = 13;
    public const int FIRST_HALF_END = 14;
    public const int SECOND_HALF_END = 15;
    public const int GOAL = 16;
    public const int CORNOR = 17;
    public const int PASS_SUCESS = 18;
    public const int PASS_FAIL = 19;
    public const int DRIBBLE_SUCESS = 20;
    public const int DRIBBLE_FAIL = 21;
    public const int PRE_DRIBBLE = 22;
    public const int PRE_PASS = 23;

    private static MatchLangConfProxy _instance;
    /// <summary>
    /// Creates the object on first access and returns that same object on every later access.
    /// </summary>
    public static MatchLangConfProxy instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MatchLangConfProxy();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Holds the 24 lists below in the order of the index constants. getLang reads only through
    /// this list, so it is what ties a constant to its lines.
    /// </summary>
    List<List<string>> allLangs = new List<List<string>>();

    /// <summary>
    /// Each list holds the plain text lines for one event kind, in file order, and duplicates are
    /// kept. A repeated line is picked more often.
    /// </summary>
    List<string> attackLangs = new List<string>();
    List<string> preShootLangs = new List<string>();
    List<string> shootLangs = new List<string>();
    List<string> shootGoalLangs = new List<string>();
    List<string> shootLoseLangs = new List<string>();
    List<string> penaltyShootLangs = new List<string>();
    List<string> penaltyGoalLangs = new List<string>();
    List<string> penaltyLoseLangs = new List<string>();
    List<string> freekickShootLangs = new List<string>();
    List<string> goalLang = new List<string>();
    List<string> playerShootLoseLang = new List<string>();
    List<string> preShootForPenaltyLangs = new List<string>();
    List<string> preShootForFreeKickLangs = new List<string>();
    List<string> matchStartLang1 = new List<string>();
    List<string> matchStartLang2 = new List<string>();
    List<string> firstHalfEndLang = new List<string>();
    List<string> secondHalfEndLang = new List<string>();

    List<string> passSucessLang = new List<string>();
    List<string> passLoseLang = new List<string>();
    
    List<string> dribbleSucessLang = new List<string>();
    List<string> dribbleLoseLang = new List<string>();

    List<string> preDribbleLang = new List<string>();

    List<string> cornorLangs = new List<string>();

    List<string> prePassLangs = new List<string>();

    /// <summary>
    /// Can be called again after LM.currentLangName changes to reload the lines for the new
    /// language, because it empties every list before filling it.
    /// </summary>
    public void setSource() {
        // Rebuilds the outer list around the same list objects each time, so the lists it clears
        // below are the ones the loops then refill.
        allLangs = new List<List<string>>() { attackLangs, preShootLangs, shootLangs, shootGoalLangs, shootLoseLangs,
            penaltyShootLangs, penaltyGoalLangs, penaltyLoseLangs, freekickShootLangs,
            preShootForPenaltyLangs, preShootForFreeKickLangs, playerShootLoseLang,
            matchStartLang1, matchStartLang2, firstHalfEndLang, secondHalfEndLang,
            goalLang, cornorLangs, passSucessLang,passLoseLang,
            dribbleSucessLang,dribbleLoseLang, preDribbleLang, prePassLangs };
        // Without this clear, a second call would append the new language's lines to the old ones.
        for (int i = 0; i < allLangs.Count; i++)
        {
            allLangs[i].Clear();
        }       

        // For example, a language name of "en" gives the resource "conf/league/matchLang_en". The
        // TextAsset must exist under a Resources folder at that path before the text can be read.
        string confName = "matchLang_" + LM.currentLangName;
        string setStr = Resources.Load<TextAsset>("conf/league/" + confName).text;
        XMLParser parser = new XMLParser();
        XMLNode langNode = parser.Parse(setStr);

        // Takes the first MatchLang element and its first attack child, then lists every lang
        // element under it. Each lang's "_text" value is one commentary line. A missing section
        // leaves its list empty.
        XMLNodeList langNodeList = langNode.GetNodeList("MatchLang>0>attack>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            attackLangs.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>preShoot>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            preShootLangs.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>shoot>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            shootLangs.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>shootResultGoal>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            shootGoalLangs.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>shootResultLose>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            shootLoseLangs.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>penaltyShoot>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            penaltyShootLangs.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>penaltyGoal>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            penaltyGoalLangs.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>penaltyLose>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            penaltyLoseLangs.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>freekickShoot>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            freekickShootLangs.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>preShootForPenalty>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            preShootForPenaltyLangs.Add(node.GetValue("_text"));
        }

        // The XML tag is spelled preShotForFreeKick, not preShootForFreeKick, and the path must
        // keep matching the file's tag exactly or this list stays empty.
        langNodeList = langNode.GetNodeList("MatchLang>0>preShotForFreeKick>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            preShootForFreeKickLangs.Add(node.GetValue("_text"));
        }

        // The tag shootResultLoseForPlayer fills playerShootLoseLang, which sits at index
        // PLAYER_SHOOT_LOSE (11).
        langNodeList = langNode.GetNodeList("MatchLang>0>shootResultLoseForPlayer>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            playerShootLoseLang.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>matchStart1>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            matchStartLang1.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>matchStart2>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            matchStartLang2.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>firstHalfEnd>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            firstHalfEndLang.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>secondHalfEnd>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            secondHalfEndLang.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>goal>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            goalLang.Add(node.GetValue("_text"));
        }

        // Lines from the preShotForCornor tag go into cornorLangs, the list read for CORNOR (17).
        langNodeList = langNode.GetNodeList("MatchLang>0>preShotForCornor>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            cornorLangs.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>passResultSucess>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            passSucessLang.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>passResultFail>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            passLoseLang.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>dribbleResultSucess>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            dribbleSucessLang.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>dribbleResultFail>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            dribbleLoseLang.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>preDribble>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            preDribbleLang.Add(node.GetValue("_text"));
        }

        langNodeList = langNode.GetNodeList("MatchLang>0>prePass>0>lang");
        for (int i = 0; i < langNodeList.Count; ++i)
        {
            XMLNode node = langNodeList[i] as XMLNode;
            prePassLangs.Add(node.GetValue("_text"));
        }
    }

    /// <summary>
    /// type must be one of the index constants from 0 to 23. A value outside that range makes
    /// allLangs[type] throw. Team ids of 0 or less leave the matching placeholder replaced by an
    /// empty string.
    /// </summary>
    public string getLang(int type, bool isPlayerTrigger, int attackTeam =0, int defenceTeam = 0,string playerName = ""){
        List<string> langs = this.allLangs[type];
        // Unity's int Random.Range excludes the upper bound, so it returns 0 to Count - 1. For a
        // list of 3 lines it picks index 0, 1 or 2. An empty list gives index 0, and then langs[0]
        // throws, so every section needs at least one line.
        string lang = langs[Random.Range(0, langs.Count)];

        string attackName = string.Empty;
        // Only positive ids are looked up in TeamsConfigProxy. The name comes from the VO that
        // getTeamVOByID returns for that id.
        if (attackTeam > 0) {
            attackName = TeamsConfigProxy.instance.getTeamVOByID(attackTeam).name;
        }

        string defenceName = string.Empty;
        if (defenceTeam > 0)
        {
            defenceName = TeamsConfigProxy.instance.getTeamVOByID(defenceTeam).name;
        }
        // Replace swaps every occurrence, not just the first. For example, "#0# breaks past #1#"
        // with attackTeam 3 and defenceTeam 0 becomes team 3's name followed by " breaks past ",
        // ending in a blank. "#p#" is swapped for playerName, which defaults to empty.
        lang = lang.Replace("#0#",attackName);
        lang = lang.Replace("#1#", defenceName);
        lang = lang.Replace("#p#", playerName);
        return lang;
    }
}
