/*
 * Returns the top big-ball speed: in league mode 4.2…6.5 by enemy team power / 100 (power 50 gives
 * 5.35), otherwise 4.2.
 */
using UnityEngine;

public class BigBallSpdUtil  {

    public static float getMaxSpd(){
        float baseMaxSpd = 6.5f;
        float baseMinSpd = 4.2f;
        if(GameSession.mode == GameMode.LEAGUE){
            float power = TeamsConfigProxy.instance.getTeamVOByID(MatchSimulator.instance.enemeyTeam).power;
            return Mathf.Lerp(baseMinSpd, baseMaxSpd, power / 100f);
        }
        return baseMinSpd;
    }
}
