/*
 * Shows one replay in a list: refreshView fills in the date and both team names and dims the play
 * button when the replay is not available. Playing hands the file name to the parent ReplayView,
 * or, for an unavailable replay, shows an alert that offers deletion instead. Deleting removes the
 * file, notifies the view and starts a coroutine that collapses the row before destroying it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ReplayRender : ARender {

	public override void onClickRender ()
	{
		base.onClickRender ();
		play ();
	}

	protected override void refreshView ()
	{
		base.refreshView ();
		var temp = data as ReplaySimpleData;
		transform.Find("Panel/timeTxt").GetComponent<Text>().text = temp.date;
		transform.Find("Panel/leagueInfo/Text").GetComponent<Text>().text = TeamsConfigProxy.instance.getTeamVOByID(temp.team1).name + " - " + TeamsConfigProxy.instance.getTeamVOByID(temp.team2).name;
		transform.Find ("Panel/bg").gameObject.SetActive (!temp.avialiable);
		transform.Find("Panel/control/playBtn").GetComponent<Image>().color = temp.avialiable ? Color.white : new Color(1,1,1,0.5f);
	}

	/// <summary>
	/// Once set this is never cleared, so play and delete do nothing while the row is being
	/// removed.
	/// </summary>
	private bool _isDeleting = false;

	public void play(){
		if(_isDeleting){
			return;
		}
		var temp = data as ReplaySimpleData;
		if(!temp.avialiable){
			Alert.create(LM.getText("oldReplay"),()=>{
				delete();
			});
			return;
		}
		GetComponentInParent<ReplayView>().playSingle(temp.name);
		SoundManager.playSound (SoundManager.instance.btnClickSound);
	}

	public void delete(){
		if(_isDeleting){
			return;
		}

		_isDeleting = true;

		var temp = data as ReplaySimpleData;
		CookieForReplay.deleteReplay(temp.name);
		GetComponentInChildren<FBSocreRenderEffect>().duration*=0.8f;
		GetComponentInChildren<FBSocreRenderEffect>().hide();
		GetComponentInChildren<CanvasGroup>().interactable = false;
		StartCoroutine (hide ());
		SoundManager.playSound (SoundManager.instance.btnClick);
		GetComponentInParent<ReplayView>().onDeleteReplay();
	}

	IEnumerator hide(){
		// Waits for the fade effect to finish before the height starts to shrink.
		yield return new WaitForSeconds(0.45f);
		float h = GetComponent<LayoutElement>().preferredHeight;
		int tt = 10;
		// Runs 11 frames; with a height of 100 it goes 100, 90, ..., 0.
		for(int i = 0; i <= tt; i++){
			yield return null;
			float temp = (tt-i)*1f/tt*h;
			GetComponent<LayoutElement>().preferredHeight = temp;
		}
		Destroy(gameObject);
	}
}
