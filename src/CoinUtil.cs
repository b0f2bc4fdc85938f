/*
 * Reads and adjusts the current league's coin balance, keeping it at or above zero and optionally
 * saving at once.
 */
using UnityEngine;

public class CoinUtil
{
    public CoinUtil()
    {
    }

    public static int coin
    {
        get
        {
            return CookieForLeague.currentLeagueData.coin;
        }
    }
    public static void changeCoin(int value,bool saveNow)
    {
        CookieForLeague.currentLeagueData.coin += value;

        // Spending more than the balance clamps it to zero rather than going negative.
        if(CookieForLeague.currentLeagueData.coin < 0)
        {
            CookieForLeague.currentLeagueData.coin = 0;
        }

        if(saveNow)
        {
            CookieForLeague.saveCurrentLeague(true);
        }
    }
}
