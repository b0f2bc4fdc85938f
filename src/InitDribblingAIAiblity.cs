/*
 * Sets a DribblingAI's two slider ratios: in league mode from the opponent team's power and the
 * dribble skill ratio, and otherwise to fixed low values.
 */
using UnityEngine;

public class InitDribblingAIAiblity { 
	public InitDribblingAIAiblity(){
	}

	public void InitDribblingAI(DribblingAI ai){
		{
			float nextStepSliderHigh = 0.1f;
			float nextStepSliderLow = 0.2f;

			if (GameSession.mode == GameMode.LEAGUE) {
				float enemeyTeamPower = TeamsConfigProxy.instance.getTeamVOByID(MatchSimulator.instance.enemeyTeam).power;
				// Power is treated as 0–100, so power 50 gives Lerp(0.2, 0.1, 0.5) = 0.15.
				ai.dSliderGoodRatio = Mathf.Lerp(nextStepSliderLow, nextStepSliderHigh, enemeyTeamPower / 100);

			} else {
				ai.dSliderGoodRatio = nextStepSliderLow;
			}
		}
			
		{
			float slowRatioLow = 0.25f;
			float slowRatioHigh = 0.5f;

			if (GameSession.mode == GameMode.LEAGUE) {
				ai.dSliderSlowRatio = Mathf.Lerp(slowRatioHigh, slowRatioLow, SKillDataUtil.dribbleRatio);
			}else{
				ai.dSliderSlowRatio = slowRatioLow;
			}
		}

	}

}
