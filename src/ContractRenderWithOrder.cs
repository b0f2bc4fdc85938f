/*
 * Works like ContractRender but shows each team's current standing. The league comes from the
 * world simulation instead of the team's initial league. The team's order is added in brackets,
 * and up or down markers show whether the team is in a promotion or relegation position. Clicking
 * only reports the offer upward; it never recolours the row. Status priority is closed, then
 * accepted, then negotiated, then hidden.
 */
using UnityEngine;

public class ContractRenderWithOrder : ARender
{
	public Color acceptedColor;
	public Color newContractColor;
	public Color closedColor;
	
	public override void onClickRender()
	{
		base.onClickRender();
		SendMessageUpwards("onChooseContract", data as PendingContractVO, SendMessageOptions.DontRequireReceiver);
	}

	protected override void refreshView()
	{
		base.refreshView ();
		
		PendingContractVO d = data as PendingContractVO;
		
		// The league name uses WorldSimulator.getTeamLeagueIndex, the team's present league.
		// StatisticsUtil.getTeamOrder is called with null as its second argument, and its result
		// is shown in brackets.
		transform.GetComponentInChildren<UnityEngine.UI.Text >().text = LeagueConfProxy.instance.getLeagueVOByIndex(WorldSimulator.getTeamLeagueIndex(d.team)).name + " - " + TeamsConfigProxy.instance.getTeamVOByID(d.team).name + " ("+StatisticsUtil.getTeamOrder(d.team, null)+")";
		
		transform.GetComponentInChildren<TeamStarBar>().star = TeamsConfigProxy.instance.getTeamVOByID(d.team).star;
		
		transform.Find("status").gameObject.SetActive(true);
		if(d.closed)
		{
			transform.Find("status/Text").GetComponent<UnityEngine.UI.Text >().text = LM.getText("contract_closed");
			transform.Find("status/Text").GetComponent<UnityEngine.UI.Text >().color = closedColor;
		}
		else if(d.teamAccepted)
		{
			transform.Find("status/Text").GetComponent<UnityEngine.UI.Text >().text = LM.getText("contract_accepted");
			transform.Find("status/Text").GetComponent<UnityEngine.UI.Text >().color = acceptedColor;
		}
		else if((d.contract.transterFee > d.orgTransferFee && d.orgTransferFee != 0) || (d.contract.salary > d.orgSalary && d.orgSalary != 0))
		{
			transform.Find("status/Text").GetComponent<UnityEngine.UI.Text >().text = LM.getText("contract_nego");
			transform.Find("status/Text").GetComponent<UnityEngine.UI.Text >().color = newContractColor;
		}
		else
		{
			transform.Find("status").gameObject.SetActive(false);
		}
		
		string icon = LeagueConfProxy.instance.getLeagueVOByIndex(TeamsConfigProxy.instance.getTeamVOByID(d.team).initLeagueIndex).nationIcon;
		transform.Find("flag").GetComponent<UnityEngine.UI.Image>().sprite = UnityEngine.Resources.Load<Sprite>(icon);

		// The up and down markers are set separately, so both, either or neither may show,
		// depending on what StatisticsUtil reports.
		transform.Find("up").gameObject.SetActive(StatisticsUtil.isInUpgrade(d.team, null));
		transform.Find("down").gameObject.SetActive(StatisticsUtil.isInDegrade(d.team, null));
	}
}
