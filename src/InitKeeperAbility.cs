using UnityEngine;

/// <summary>
/// Sets keeper abilities. In league mode each one scales with the rival team's power over 0–100.
/// Mathf.Lerp clamps, so power outside that range stays within the bounds.
/// </summary>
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
        float num1 = 3.2f;
        float num2 = 4.55f;
        if (GameSession.mode == GameMode.LEAGUE)
        {
            TeamVO teamVOByID = TeamsConfigProxy.instance.getTeamVOByID(MatchSimulator.instance.enemeyTeam);
            float num3 = teamVOByID.power;
            // Power 50 gives 3.875.
            ai.maxRunSpd = Mathf.Lerp(num1, num2, num3 / 100f);
        }
        else
        {
            ai.maxRunSpd = num1;
        }
    }

    private void initJumpSpd(KeeperAI ai)
    {
        float num1 = 5.5f;
        float num2 = 6.5f;
        if (GameSession.mode == GameMode.LEAGUE)
        {
            TeamVO teamVOByID = TeamsConfigProxy.instance.getTeamVOByID(MatchSimulator.instance.enemeyTeam);
            float num3 = teamVOByID.power;
            ai.maxJumpSpd = Mathf.Lerp(num1, num2, num3 / 100f);
        }
        else
        {
            ai.maxJumpSpd = num1;
        }
    }

    private void initReactDelay(KeeperAI ai)
    {
        float num1 = 0.45f;
        float num2 = 0.15f;
        if (GameSession.mode == GameMode.LEAGUE)
        {
            TeamVO teamVOByID = TeamsConfigProxy.instance.getTeamVOByID(MatchSimulator.instance.enemeyTeam);
            float num3 = teamVOByID.power;
            // Stronger teams react sooner. Power 50 gives 0.3 s, doubled to 0.6 s in the first
            // three rounds of season one.
            ai.reactDelay = Mathf.Lerp(num1, num2, num3 / 100f);
            if (CookieForLeague.currentLeagueData.season <= 1 && CookieForLeague.currentLeagueData.round <= 3)
            {
                ai.reactDelay *= 2f;
            }
        }
        else
        {
            ai.reactDelay = num1;
        }
        if (LevelManager.instance.getDataByLevel(GameSession.level).isCornor)
        {
            // Corners override every mode and season. The random factor below still applies,
            // giving 0.045–0.06 s.
            ai.reactDelay = 0.05f;
        }
        ai.reactDelay *= UnityEngine.Random.Range(0.9f, 1.2f);
    }

    private void initReactDis(KeeperAI ai)
    {
        float num1 = 18f;
        float num2 = 15f;
        if (GameSession.mode == GameMode.LEAGUE)
        {
            TeamVO teamVOByID = TeamsConfigProxy.instance.getTeamVOByID(MatchSimulator.instance.enemeyTeam);
            float num3 = teamVOByID.power;
            ai.reactDis = Mathf.Lerp(num2, num1, num3 / 100f);
        }
        else
        {
            ai.reactDis = num2;
        }
    }

    public void initHoldBallSpd(KeeperHoldBallAI ai)
    {
        float num1 = 20f;
        float num2 = 12f;
        if (GameSession.mode == GameMode.LEAGUE)
        {
            TeamVO teamVOByID = TeamsConfigProxy.instance.getTeamVOByID(MatchSimulator.instance.enemeyTeam);
            float num3 = teamVOByID.power;
            // Power 50 gives 16, which the random factor turns into 12.8–19.2.
            ai.holdBallSpd = Mathf.Lerp(num2, num1, num3 / 100f) * UnityEngine.Random.Range(0.8f, 1.2f);
        }
        else
        {
            ai.holdBallSpd = num2 * UnityEngine.Random.Range(0.8f, 1.2f);
        }
    }

    public void initPenaltyAI(KeeperPenaltyAI ai)
    {
    }
}
