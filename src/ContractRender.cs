/*
 * Shows one pending contract offer in a list row: the league and team name, the team's star
 * rating, a status label and the nation flag. All of these come from the PendingContractVO held in
 * the base class's data field. A click reports the offer to parent objects. When the row sits
 * under a ChooseFirstContractView, the click also tints the row green.
 */
using UnityEngine;

public class ContractRender : ARender
{
	public Color acceptedColor;
	public Color newContractColor;
	public Color closedColor;
	
	public override void onClickRender()
	{
		base.onClickRender();
		// The message goes to ancestors as well as this object, so a view higher up can react to
		// the choice. DontRequireReceiver keeps this from logging an error when no listener
		// exists.
		SendMessageUpwards("onChooseContract", data as PendingContractVO, SendMessageOptions.DontRequireReceiver);

		if(GetComponentInParent<ChooseFirstContractView>() != null)
		{
			GetComponent<UnityEngine.UI.Image >().color = new Color(0,200.0f/255.0f,0,255.0f/255.0f);
		}
	}

	protected override void refreshView()
	{
		base.refreshView ();

		PendingContractVO d = data as PendingContractVO;

		// The league is taken from the team's initLeagueIndex, so it is the league the team was
		// configured in, not where it plays now.
		transform.GetComponentInChildren<UnityEngine.UI.Text >().text = LeagueConfProxy.instance.getLeagueVOByIndex(TeamsConfigProxy.instance.getTeamVOByID(d.team).initLeagueIndex).name + " - " + TeamsConfigProxy.instance.getTeamVOByID(d.team).name;

		transform.GetComponentInChildren<TeamStarBar>().star = TeamsConfigProxy.instance.getTeamVOByID(d.team).star;

		// Status is turned on first and turned off only by the last branch. Branch order sets
		// priority: closed beats accepted, and accepted beats negotiated.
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
		// nationIcon is used directly as a Resources path for the flag sprite.
		transform.Find("flag").GetComponent<UnityEngine.UI.Image>().sprite = UnityEngine.Resources.Load<Sprite>(icon);

	}
}
