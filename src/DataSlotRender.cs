/*
 * Draws one save slot in the choose-slot view and handles a click on it. Load or save mode is read
 * from the parent ChooseDataSlotView at Start. In load mode a click on a filled slot asks that
 * view to load it. In save mode it asks the view to save, confirming first through an alert when
 * the slot already holds data, then redraws with the league that is now current.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataSlotRender : ARender {

    private Color color;
    public int slotDex; 
    private bool _isForLoad = true;


	void Start () {
        _isForLoad = GetComponentInParent<ChooseDataSlotView>().isForLoad;
        // Kept so onMouseUp can restore the tint that onMouseDown replaced with cyan.
        color = GetComponent<Image>().color;
    }

    protected override void refreshView()
    {
        LeagueStatusVO vo = data as LeagueStatusVO;
        if (vo != null)
        {
            transform.Find("nameTxt").GetComponent<Text>().text = vo.myPlayerName;
            transform.Find("timeTxt").GetComponent<Text>().text = vo.date;
            transform.Find("noDataLabel").gameObject.SetActive(false);
            // The shown round is capped at the league's total rounds; with 30 rounds and round 31
            // the label shows round 30.
            transform.Find("roundTxt").GetComponent<Text>().text = LM.getText("roundAndSeasonInfo", vo.season, Mathf.Min(LeagueConfProxy.instance.getLeagueVOByIndex(vo.myTeamStatus.leagueIndex).totalRounds, vo.round));
            if (vo.retired)
            {
                transform.Find("roundTxt").GetComponent<Text>().text = LM.getText("retired");
            }
        }
        else {
            transform.Find("nameTxt").GetComponent<Text>().text = string.Empty;
            transform.Find("timeTxt").GetComponent<Text>().text =string.Empty;
            transform.Find("roundTxt").GetComponent<Text>().text = string.Empty;
            transform.Find("icon").GetComponent<Image>().enabled = false;
            transform.Find("noDataLabel").gameObject.SetActive(true);
        }
	}

    public override void onClickRender()
    {
        base.onClickRender();
        SoundManager.playSound(SoundManager.instance.btnClick);
        if (_isForLoad)
        {
            UnityEngine.Debug.Log("load data " + slotDex);
            // Empty slots have no LeagueStatusVO data, so clicking them in load mode does nothing.
            if (data is LeagueStatusVO)
                confirmLoad();
        }
        else
        {
            if (CookieForLeague.haveDataInSlot(slotDex))
            {
                Alert.create(LM.getText( "saveAlert"), confirmSave);
            }
            else {
                confirmSave();
            }
            
        }
    }

    private void confirmSave() {
        GetComponentInParent<ChooseDataSlotView>().onSave(slotDex);
		// The saved slot now holds the current league, so it shows that data without rereading the
		// file.
		data = CookieForLeague.currentLeagueData;
        refreshView();
    }

    private void confirmLoad() {
        GetComponentInParent<ChooseDataSlotView>().onLoad(slotDex);
    }
    protected override void onMouseDown()
    {
        GetComponent<Image>().color = new Color(0f,1f,1f,1f);
    }

    protected override void onMouseUp()
    {
        GetComponent<Image>().color = color;
    }
}
