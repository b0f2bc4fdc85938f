/*
 * Renders a row with the player's team name followed by localized goals and assists text from
 * PlayerGoalAndAssitData, and hides the icon.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHighLightsRender : ARender
{
	void Start ()
	{
		PlayerGoalAndAssitData gdata = data as PlayerGoalAndAssitData;
		transform.Find("icon").gameObject.SetActive(false);
		// The branch is chosen by which counts are positive, so zero goals with zero assists still
		// uses the assists-only text.
		if (gdata.goals > 0 && gdata.assist > 0) {
			transform.Find ("Text").GetComponent<Text> ().text = TeamsConfigProxy.instance.getTeamVOByID(gdata.team).name+"   "+LM.getText ("playerGA_ga", gdata.name, gdata.goals, gdata.assist);
		} else if (gdata.goals > 0) {
			transform.Find ("Text").GetComponent<Text> ().text = TeamsConfigProxy.instance.getTeamVOByID(gdata.team).name+"   "+LM.getText ("playerGA_g", gdata.name, gdata.goals);
		} else {
			transform.Find ("Text").GetComponent<Text> ().text = TeamsConfigProxy.instance.getTeamVOByID(gdata.team).name+"   "+LM.getText ("playerGA_a", gdata.name, gdata.assist);
		}
	}
}
