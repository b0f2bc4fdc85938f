/*
 * Tunes the match mini-games from the current league save. During the first season each setting
 * eases in by round thresholds, and afterwards it depends on whether the player's league has a
 * difficulty of 2 or less. Every method reads CookieForLeague.currentLeagueData, so a league must
 * be set as current before any is called. Unity's integer Random.Range excludes its upper bound,
 * so Range(1, 3) yields 1 or 2.
 */
using UnityEngine;

class DifficultyUtil
{
    public static int getEnemeyMaxGoals() {
        // Season 1, rounds 1 to 8, caps enemy goals at 2; later play gives 5 on league difficulty
        // up to 2, else 6.
        if (CookieForLeague.currentLeagueData.season == 1 && CookieForLeague.currentLeagueData.round <= 8)
        {
            return 2;
        }
        if (LeagueDifficulty <= 2) {
            return 5;
        }
        return 6;
    }

    public static int getEnemeyMaxMoreGoals() {
        // Checks run top to bottom, so for season 1 round 5 the first test fails and the second
        // returns 1.
        if (CookieForLeague.currentLeagueData.season ==1 && CookieForLeague.currentLeagueData.round <= 2)
        {
            return 0;
        }
        if (CookieForLeague.currentLeagueData.season <= 1 && CookieForLeague.currentLeagueData.round <= 8)
        {
            return 1;
        }
        if (CookieForLeague.currentLeagueData.season <= 1 && CookieForLeague.currentLeagueData.round <= 20)
        {
            return 2;
        }
        if (LeagueDifficulty <= 2) {
            return 3;
        }
        return 4;
    }

    public static int getPassFriendNum() {
        if (CookieForLeague.currentLeagueData.season == 1 && CookieForLeague.currentLeagueData.round <= 6)
        {
            return 1;
        }
        // After round 6 the count is 1 or 2 at random.
        return Random.Range(1, 3);
    }

    public static bool useEasyPass() {
        if (CookieForLeague.currentLeagueData.season <= 1 && CookieForLeague.currentLeagueData.round <= 15)
        {
            return true;
        }
        return false;
    }

    public static int getPassDefenderNum()
    {

        // Example: season 1 round 5 skips the first two tests and gets 2 or 3 defenders; from
        // round 21 of season 1 it falls through to the league-difficulty rule.
        if (CookieForLeague.currentLeagueData.season <= 1)
        {
            if (CookieForLeague.currentLeagueData.round <= 1)
            {
                return 1;
            }
            if (CookieForLeague.currentLeagueData.round <= 4)
            {
                return UnityEngine.Random.Range(1, 3);
            }
            if (CookieForLeague.currentLeagueData.round <= 8)
            {
                return UnityEngine.Random.Range(2, 4);
            }
            if (CookieForLeague.currentLeagueData.round <= 20)
            {
                return UnityEngine.Random.Range(2, 5);
            }
        }
        if (LeagueDifficulty <= 2)
        {
            return UnityEngine.Random.Range(3, 5);
        }
        return UnityEngine.Random.Range(4, 6);
    }
    /// <summary>
    /// Wind stays off for the first 20 rounds of the first season.
    /// </summary>
    public static bool useWind() {
        if (CookieForLeague.currentLeagueData.season <= 1 && CookieForLeague.currentLeagueData.round <= 20)
        {
            return false;
        }
        return true;
    }
    public static bool ballDontMoveInPass()
    {
        if (CookieForLeague.currentLeagueData.season <= 1 && CookieForLeague.currentLeagueData.round <= 6)
        {
            return true;
        }
        return false;
    }

    public static int getDribbleDefenderNum(int d) {
        if (CookieForLeague.currentLeagueData.season <= 1 && CookieForLeague.currentLeagueData.round <= 10)
        {
            return UnityEngine.Random.Range(1,3);
        }

        if (CookieForLeague.currentLeagueData.season <= 1)
        {
            return UnityEngine.Random.Range(2,4);
        }

        if (LeagueDifficulty <= 2) {
            return UnityEngine.Random.Range(2, 5);
        }

        // d matters only after the first season on leagues above difficulty 2, where a d of 5
        // raises the minimum from 3 to 4.
        if (d == 5) {
            return UnityEngine.Random.Range(4, 6);
        }

        return UnityEngine.Random.Range(3, 6);
    }

    public static int getShootDefenderNum() {
        if (CookieForLeague.currentLeagueData.season <= 1)
        {
            if (CookieForLeague.currentLeagueData.round <= 2)
            {
                return 2;
            }
            if (CookieForLeague.currentLeagueData.round <= 8)
            {
                return Random.Range(2, 4);
            }
            if (CookieForLeague.currentLeagueData.round <= 20)
            {
                return Random.Range(2, 5);
            }
        }
        if (LeagueDifficulty <= 2)
        {
            return Random.Range(2, 5);
        }
        return Random.Range(3, 6);
    }

    public static bool noFriendForShoot() {
        if (CookieForLeague.currentLeagueData.season <= 1 && CookieForLeague.currentLeagueData.round <= 1 )
            return true;
        return false;
    }

    public static int getEaseShootTimes(int enemeyTeam) {
        LeagueStatusVO vo = CookieForLeague.currentLeagueData;
        int temp = 1;

        // Season 1 gives 3 easy shots up to round 3, 2 up to round 12, and the default 1 after
        // that.
        if (vo.season <= 1) {
            if (vo.round <= 3)
            {
                temp = 3;
            }

            else if (vo.round <= 12)
            {
                temp = 2;
            }
        }
	
        // Facing a team at ability order 5 or better that started in the player's current league
        // removes every easy shot, overriding the season rule.
        if (TeamsConfigProxy.instance.getTeamVOByID(enemeyTeam).abilityOrder <= 5 && TeamsConfigProxy.instance.getTeamVOByID(enemeyTeam).initLeagueIndex == vo.myLeagueIndex ) {
            temp = 0;
        }

        return temp;
    }

    public static int getCornorEnemeyNum() {
        if (CookieForLeague.currentLeagueData.season <= 1 && CookieForLeague.currentLeagueData.round <= 10)
        {
            return Random.Range(2, 4);
        }
        return Random.Range(4, 6);
    }

    public static bool onlyNormalShoot() {
        if (CookieForLeague.currentLeagueData.season <= 1 && CookieForLeague.currentLeagueData.round <= 3)
            return true;
        return false;
    }

    public static float getGoalRatioByPlayerMiss(int miss) {

        // Miss counts of 0 or less, and difficulties below 1, fall through to a ratio of 1; for
        // example difficulty 2 with 2 misses gives 0.8.
        if (LeagueDifficulty == 1)
        {
            if (miss == 1)
            {
                return 0.9f;
            }
            else if (miss == 2)
            {
                return 0.85f;
            }
            else if (miss >= 3)
            {
                return 0.75f;
            }
        }
        else if (LeagueDifficulty == 2)
        {
            if (miss == 1)
            {
                return 0.9f;
            }
            else if (miss == 2)
            {
                return 0.8f;
            }
            else if (miss >= 3)
            {
                return 0.7f;
            }
        }
        else if (LeagueDifficulty > 2)
        {
            if (miss == 1)
            {
                return 0.8f;
            }
            if (miss == 2)
            {
                return 0.7f;
            }
            if (miss >= 3)
            {
                return 0.6f;
            }
        }
        return 1f;
    }

    /// <summary>
    /// Looked up anew on each read, from the league config by the current save's league index.
    /// </summary>
    private static int LeagueDifficulty { get { return LeagueConfProxy.instance.getLeagueVOByIndex(CookieForLeague.currentLeagueData.myLeagueIndex).difficulty; } }
}
