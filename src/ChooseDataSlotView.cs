/*
 * Shows a panel of data slots, used either to load a stored league or to start a new one in a
 * chosen slot. create sets isForLoad before Start runs. Start fills each slot from stored league
 * data, and the slot buttons call onLoad or onSave. Every exit slides the panel out with hide,
 * then waits hideDuration through DelayCall before changing scene or opening the next view and
 * destroying this one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChooseDataSlotView : MonoBehaviour
{
	public bool isForLoad;

	static public ChooseDataSlotView create(bool forLoad)
	{
		GameObject view = Resources.Load<GameObject>("ui/league/ChooseDataSlotView");
		GameObject viewPanel = (GameObject)Instantiate(view);
		ChooseDataSlotView cmp = viewPanel.GetComponent<ChooseDataSlotView>() as ChooseDataSlotView;
		// This is set right after Instantiate, before Start runs, so Start sees it when it picks
		// the title text.
		cmp.isForLoad = forLoad;
		return cmp;
	}
	
	void Start()
	{
		// Slot index follows child order, so the first DataSlotRender found is slot 0 and shows
		// the league stored under getNameBySlotIndex(0).
		var items = GetComponentsInChildren<DataSlotRender>();
		for (int i=0; i < items.Length; i++)
		{
			items[i].slotDex = i;
		}

		for (int i = 0; i < items.Length; i++)
		{
			LeagueStatusVO vo = CookieForLeague.getLeagueData(CookieForLeague.getNameBySlotIndex(i));
			if (vo != null)
			{
				items[i].data = vo;
			}
			else
			{
				items[i].data = null;
			}
			
		}
		transform.Find("Panel/top/Text").GetComponent<Text>().text = isForLoad?LM.getText("forLoad"):LM.getText("forSave");
	}
	
	public void onLoad(int slotDex)
	{
		hide(SlideDirection.leftToRight);
		DelayCall.call(delegate(object p){
			CookieForLeague.setCurrentLeauge(slotDex);
			SceneManager.LoadScene("LeagueScene");
			Destroy(gameObject);
		}, hideDuration, null);
	}
	
	public void onSave(int slotDex)
	{
		//create a new league
		WorldSimulator.initLeague(slotDex, InitLeagueSession.teamID, InitLeagueSession.playerName);
		
		//跳转到league模式，连接gmail服务
		CookieForLeague.setCurrentLeauge(slotDex);
		
		DelayCall.call(delegate(object p){
			ConnectGPlayView.create();
			new HandleMailCommand().excute(true);
			Destroy(gameObject);
		}, hideDuration, null);

		hide(SlideDirection.leftToRight);
	}
	
	/// <summary>
	/// Delay in seconds before each exit callback runs, which gives the slide-out time to play.
	/// </summary>
	float hideDuration = 0.8f;
	public void onCancel()
	{
		DelayCall.call(delegate(object p){
			if (!isForLoad)
			{
				ChooseFirstContractView view = ChooseFirstContractView.create();
				view.GetComponentInChildren<UISlideEffect>().showEffect = SlideDirection.leftToRight;
			}
			else
			{
				StartPageView.create();
			}
			
			Destroy(gameObject);
		}, hideDuration, null);

		hide(SlideDirection.rightToLeft);
	}

	void hide(SlideDirection dir)
	{
		// Input on the parent canvas is switched off so no more button presses arrive while the
		// slide-out runs.
		GetComponentInParent<GraphicRaycaster>().enabled = false;
		var slideItems = GetComponentsInChildren<UISlideEffect>();
		for (int i=0; i < slideItems.Length; i++)
		{
			// Items that came in from the bottom hide with their own default motion instead of the
			// requested direction.
			if (slideItems[i].showEffect != SlideDirection.bottomToTop)
			{
				slideItems[i].hide(dir, false);
			}
			else
			{
				slideItems[i].hide(false);
			}
		}
	}
	
}
