/*
 * Start menu that sets the frame rate and screen sleep, registers the static instance, selects
 * challenge mode and fills the continue button from the last-used league save. Each action handler
 * calls hide, which sets the hiding guard and disables the raycaster so no second action can
 * start. It then performs its league start, slot view or scene load after a one-second DelayCall
 * and destroys the menu. OnDestroy clears instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class StartPageView : MonoBehaviour
{
	public Button newBtn;
	public Button continueBtn;
	public Button loadBtn;
	public static StartPageView instance;
	bool hiding;

	static Action ps;

	void Start()
	{
		Application.runInBackground = false;
		Application.targetFrameRate = GameConfig.FRAME_RATE;
		Screen.sleepTimeout = -1;
		instance = this;
		GameSession.mode = GameMode.CHALLANGE;
		SoundManager.playSound(SoundManager.instance.slide);
		QuickSimulateMatchUtil.initRandom();

		transform.Find("Panel/verTxt").GetComponent<Text>().text = "v 1.0.2";
		refreshView();
	}

	void refreshView ()
	{
		// Without a last-used league name, both continue and load are disabled, and continue shows
		// its plain text instead of the info panel.
		if (string.IsNullOrEmpty(CookieForLeague.lastUsedLeagueName)) {
			continueBtn.interactable = false;
			loadBtn.GetComponent<Button>().interactable = false;
			continueBtn.transform.Find("Text").gameObject.SetActive(true);
			continueBtn.transform.Find("Panel").gameObject.SetActive(false);
		} else {
			LeagueStatusVO data = CookieForLeague.getLeagueData(CookieForLeague.lastUsedLeagueName);
			// If no data is stored under that name, the buttons keep their current state.
			if (data != null) {
                TeamVO team = TeamsConfigProxy.instance.getTeamVOByID(data.myTeam);
                if (team != null)
                {
                    continueBtn.transform.Find("Text").gameObject.SetActive(false);
                    continueBtn.transform.Find("Panel").gameObject.SetActive(true);
                    // The round shown is capped at the league's totalRounds. For example, round 39
                    // of a 38-round league shows as 38, alongside the player name and season.
                    continueBtn.transform.Find("Panel/infoTxt").GetComponent<Text>().text = data.myPlayerName + "  " + LM.getText("roundAndSeasonInfo", data.season, Mathf.Min(data.round, LeagueConfProxy.instance.getLeagueVOByIndex(data.myTeamStatus.leagueIndex).totalRounds));
                }
                else
                {
                    continueBtn.transform.Find("Text").gameObject.SetActive(true);
                    continueBtn.transform.Find("Panel").gameObject.SetActive(false);
                }
			}
		}
	}

	public static StartPageView create()
	{
		GameObject prefab = Resources.Load<GameObject>("ui/StartPageView");
		GameObject g = GameObject.Instantiate(prefab);
		return g.GetComponent<StartPageView>();
	}

	public void clearCache()
	{
		PlayerPrefs.DeleteAll();
		GPlayService.instance.ClearAchivements();
	}

    public void onNew()
    {
        if (hiding)
            return;
        // Saved current-league data is cleared at once, before the one-second delay that starts
        // the new challenge.
        CookieForLeague.clearCurrentLeagueData();
        DelayCall.call(delegate(object p) {
            StartChallengeCommand sc = new StartChallengeCommand();
            sc.excute(1);
            Destroy(gameObject);
        },1f);
        hide();
    }

	public void onLoad()
	{
		if (hiding)
			return;
        DelayCall.call(delegate(object p) {
            ChooseDataSlotView.create(true);
            Destroy(gameObject);
        }, 1f);
		hide();

	}

	public void onContinue()
	{
		if (hiding)
			return;
		if (string.IsNullOrEmpty(CookieForLeague.lastUsedLeagueName)) {
			return;
		}
        DelayCall.call(delegate(object p) {
            CookieForLeague.setCurrentLeauge(CookieForLeague.lastUsedLeagueName);
            SceneManager.LoadScene("LeagueScene");
            Destroy(gameObject);
        }, 1f);
		hide();

	}

	void hide ()
	{
		GetComponent<GraphicRaycaster>().enabled = false;
		GetComponent<StartPageTweenEffect>().hide();
		hiding = true;

	}

	void OnDestroy()
	{
		instance = null;
	}

    bool _haveAlert;
	void Update()
	{
		// _haveAlert blocks a second quit alert while one is open, and the cancel callback resets
		// it. Escape does nothing on iPhone.
		if (!_haveAlert && Input.GetKeyDown(KeyCode.Escape) && Application.platform != RuntimePlatform.IPhonePlayer) {
			_haveAlert = true;
			Alert.create(LM.getText("quitGameAlert"), delegate() {
				Application.Quit();
			}, delegate() {
				_haveAlert = false;
			}, true);
		}

	}
}
