/*
 * Sets a keeper AI's reaction delay, run speed, jump speed and reaction distance, plus a holding
 * keeper's ball speed, from the enemy team's power in league mode. Each value is a Mathf.Lerp
 * between two limits with power / 100 as the factor, which Lerp clamps to 0..1; outside league
 * mode the weakest limit is used.
 */
using UnityEngine;

public class InitKeeperAbility
{
    public InitKeeperAbility()
    {
    }

    public void init(KeeperAI ai)
    {
        this.initReactDelay(ai);
        this.initMoveSpd(ai);
        this.initJumpSpd(ai);
        this.initReactDis(ai);
    }

    private void initMoveSpd(KeeperAI ai)
    {
        float minSpd = 3.2f;
        float maxSpd = 4.55f;
        if (GameSession.mode == GameMode.LEAGUE)
        {
            float power = TeamsConfigProxy.instance.getTeamVOByID(MatchSimulator.instance.enemeyTeam).power;
            // Power 60 gives 3.2 + 1.35 * 0.6 = 4.01.
            ai.maxRunSpd = Mathf.Lerp(minSpd, maxSpd, power / 100f);
        }
        else
        {
            ai.maxRunSpd = minSpd;
        }
    }

    private void initJumpSpd(KeeperAI ai)
    {
        float minSpd = 5.5f;
        float maxSpd = 6.5f;
        if (GameSession.mode == GameMode.LEAGUE)
        {
            float power = TeamsConfigProxy.instance.getTeamVOByID(MatchSimulator.instance.enemeyTeam).power;
            ai.maxJumpSpd = Mathf.Lerp(minSpd, maxSpd, power / 100f);
        }
        else
        {
            ai.maxJumpSpd = minSpd;
        }
    }

    private void initReactDelay(KeeperAI ai)
    {
        float maxDelay = 0.45f;
        float minDelay = 0.15f;
        if (GameSession.mode == GameMode.LEAGUE)
        {
            float power = TeamsConfigProxy.instance.getTeamVOByID(MatchSimulator.instance.enemeyTeam).power;
            // Limits are reversed so stronger teams react sooner; power 60 gives 0.45 - 0.3 * 0.6
            // = 0.27.
            ai.reactDelay = Mathf.Lerp(maxDelay, minDelay, power / 100f);
            // In the first three rounds of season 1 or earlier the delay doubles, for example 0.27
            // to 0.54.
            if (CookieForLeague.currentLeagueData.season <= 1 && CookieForLeague.currentLeagueData.round <= 3)
            {
                ai.reactDelay *= 2f;
            }
        }
        else
        {
            ai.reactDelay = maxDelay;
        }
        // Corner levels replace every earlier value with 0.05, which is still jittered below.
        if (LevelManager.instance.getDataByLevel(GameSession.level).isCornor)
        {
            ai.reactDelay = 0.05f;
        }
        // Final jitter of -10 to +20 percent applies in every mode.
        ai.reactDelay *= UnityEngine.Random.Range(0.9f, 1.2f);
    }

    private void initReactDis(KeeperAI ai)
    {
        float maxDis = 18f;
        float minDis = 15f;
        if (GameSession.mode == GameMode.LEAGUE)
        {
            float power = TeamsConfigProxy.instance.getTeamVOByID(MatchSimulator.instance.enemeyTeam).power;
            ai.reactDis = Mathf.Lerp(minDis, maxDis, power / 100f);
        }
        else
        {
            ai.reactDis = minDis;
        }
    }

    public void initHoldBallSpd(KeeperHoldBallAI ai)
    {
        float maxSpd = 20f;
        float minSpd = 12f;
        if (GameSession.mode == GameMode.LEAGUE)
        {
            float power = TeamsConfigProxy.instance.getTeamVOByID(MatchSimulator.instance.enemeyTeam).power;
            // Power 50 gives 16, then the random factor spreads it over 12.8 to 19.2.
            ai.holdBallSpd = Mathf.Lerp(minSpd, maxSpd, power / 100f) * UnityEngine.Random.Range(0.8f, 1.2f);
        }
        else
        {
            ai.holdBallSpd = minSpd * UnityEngine.Random.Range(0.8f, 1.2f);
        }
    }

    public void initPenaltyAI(KeeperPenaltyAI ai)
    {
    }
}
