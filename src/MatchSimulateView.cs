/*
 * Runs the on-screen view of a simulated league match that is driven by a MatchSimulator on the
 * same object. Start fills in team names, zero scores and the round heading, starts the match, and
 * launches a coroutine that polls the simulator clock every 0.05 seconds. Public handlers respond
 * to goal and half-end events by updating the score and switching the bottom panel between
 * strategy controls and a continue button; onContinue either starts the second half or closes the
 * view. A speed button cycles the simulator time scale and keeps the choice in a static field for
 * later matches. Goal attempts go through a confirm dialog, are limited to three per match, and
 * end in a tweened flying icon.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MatchSimulateView:MonoBehaviour {

    public Sprite normalIcon;

    public Sprite fastIcon;

    public Sprite fastestIcon;

    /// <summary>
    /// Seconds between close() and destroying the object, which is longer than the 0.65 s fades
    /// that close starts.
    /// </summary>
    private float hideDuration = 0.8f;

    private MatchSimulator _simulator;

    public Button goalAttemptBtn;

    private EncounterVO evo;

    /// <summary>
    /// Static, so it outlives this view: Start applies it to each new match, and onAcc stores every
    /// new speed here.
    /// </summary>
    private static float _lastTimeScale = 0.5f;

    private Text _timeTxt;

    private Image _maskBg;

    /// <summary>
    /// Goal attempts spent in this match. The stored league count is never lowered here; the
    /// displayed number is the stored count minus this value.
    /// </summary>
    private int _goalAttemptUsedTime = 0;

    /// <summary>
    /// Minute suffix that tick appends to the clock value.
    /// </summary>
    private string gg = "'";

    private string et = "ET";

    private string gg0 = "0′";

    /// <summary>
    /// Captured in Start so confirmUseGoalAttempt can put the icon back after onUseGoalAttempt has
    /// tweened it away.
    /// </summary>
    private Vector3 _flyIconOrgPos;

    /// <summary>
    /// evo is assigned right after instantiation, which is before Start runs, because Start reads
    /// evo.team1 and evo.team2.
    /// </summary>
    public static MatchSimulateView create(EncounterVO evo) {
        GameObject prefab = Resources.Load<GameObject> ("ui/league/MatchSimulateView");
        GameObject instance = GameObject.Instantiate (prefab)as GameObject;
        MatchSimulateView view = instance.GetComponent<MatchSimulateView> ();
        view.evo = evo;
        return view;
    }

    void Start() {
        // Keeps the view alive across scene loads; onSceneLoaded hides its canvas in every scene
        // except LeagueScene.
        DontDestroyOnLoad (gameObject);
        _simulator = GetComponent<MatchSimulator> ();

        Transform top = transform.Find("Panel/top");

        Transform bgTrans = goalAttemptBtn.transform.Find("bg");
        // This highlight stays hidden until an attempt is confirmed.
        bgTrans.gameObject.SetActive(false);

        LeagueStatusVO league = CookieForLeague.currentLeagueData;
        Text txt = goalAttemptBtn.GetComponentInChildren<Text>();
        txt.text = league.goalAttempt.ToString();
        // With zero or fewer stored attempts the icon is only grayed. Clicks still reach
        // onClickGoalAttempt, which then opens the item view.
        if (league.goalAttempt <= 0)
        {
            goalAttemptBtn.transform.Find("Image").GetComponent<Image>().color = Color.gray;
        }

        top.Find("team1Icon/nameTxt").GetComponent<Text>().text = TeamsConfigProxy.instance.getTeamVOByID(evo.team1).name;
        top.Find("team1Icon/scoreTxt").GetComponent<Text>().text = "0";

        top.Find("team2Icon/nameTxt").GetComponent<Text>().text = TeamsConfigProxy.instance.getTeamVOByID(evo.team2).name;
        top.Find("team2Icon/scoreTxt").GetComponent<Text>().text = "0";

        _timeTxt =  top.Find("timeInfo/timeTxt").GetComponent<Text>();

        top.Find("Text").GetComponent<Text>().text = LeagueConfProxy.instance.getLeagueVOByIndex(WorldSimulator.getTeamLeagueIndex(evo.team1)).name + "  " + LM.getText("roundInfo_", league.round, league.year);

        int opponent = league.myTeam == evo.team1 ? evo.team2 : evo.team1;
        _simulator.startMatch(evo.team1, evo.team2, league.myTeam);


        StartCoroutine(tick());

        SceneManager.sceneLoaded += onSceneLoaded;

        _maskBg = transform.Find("Panel/maskBg").GetComponent<Image>();
        // Keeps the mask's authored alpha, makes it fully transparent, then fades it back over 0.7
        // s after a 0.25 s delay.
        float a = _maskBg.color.a;
        _maskBg.color = new Color(1, 1, 1, 0);
        _maskBg.DOFade(a, 0.7f).SetDelay(0.25f);
        _flyIconOrgPos = goalAttemptBtn.transform.Find("flyIcon").transform.localPosition;
        LeagueSession.instance.onItemViewShow += onItemViewShow;
        LeagueSession.instance.onItemViewHide += onItemViewHide;

        // Restores the speed from the previous match, 0.5 the first time, and refreshAccBtn picks
        // the matching icon.
        _simulator.timeScale = _lastTimeScale;
        refreshAccBtn();

    }

    /// <summary>
    /// Pauses the match and hides this canvas while an item view is open. In KickScene it does
    /// nothing, because onSceneLoaded already hides the canvas outside LeagueScene.
    /// </summary>
    private void onItemViewShow()
    {
        if (SceneManager.GetActiveScene().name == "KickScene")
        {
            return;
        }
        _simulator.paused = true;
        GetComponent<Canvas>().enabled = false;
    }

    private void onItemViewHide()
    {
        if (SceneManager.GetActiveScene().name == "KickScene")
        {
            return;
        }
        _simulator.paused = false;
        GetComponent<Canvas>().enabled = true;
    }

    /// <summary>
    /// GetComponentInParent also checks this object itself, so this toggles the nearest canvas at
    /// or above the view.
    /// </summary>
    private void onSceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        if (arg0.name == "LeagueScene")
        {
            GetComponentInParent<Canvas>().enabled = true;
        }
        else {
            GetComponentInParent<Canvas>().enabled = false;
        }
    }

    /// <summary>
    /// The inner loop never exits, so "0′" is written once and the clock then refreshes every 0.05
    /// s until the object is destroyed. In the second half the simulator time is offset by 45; for
    /// example 12.7 shows as "57'".
    /// </summary>
    private IEnumerator tick()
    {
        while (true)
        {

            _timeTxt.text = gg0;

            while (true)
            {
                string displayTime = string.Empty;
                float currentTime = _simulator.currentTime;
                if (_simulator.isFirstHalf)
                {
                    displayTime = ((int)_simulator.currentTime) + gg;
                }
                else
                {
                    displayTime = ((int)_simulator.currentTime + 45) + gg;
                }
               
                _timeTxt.text = displayTime;
                yield return new WaitForSeconds(0.05f);
            }
        }

    }

    /// <summary>
    /// Only events with isWin update the score. The totals are read from the simulator result, not
    /// from the event.
    /// </summary>
    public void handleGoalEvent(MatchEventVO vo) {
        if (vo.isWin)
        {
            refreshScore();
        }
    }

    void onGoKickScene() {
    }

    /// <summary>
    /// The labels are updated 0.65 s later and read the result as it stands at that moment.
    /// </summary>
    public void refreshScore() {
        Transform top = transform.Find("Panel/top");
        DelayCall.call((p) =>
        {
            top.Find("team1Icon/scoreTxt").GetComponent<Text>().text = _simulator.result.team1Goals.ToString();
            top.Find("team2Icon/scoreTxt").GetComponent<Text>().text = _simulator.result.team2Goals.ToString();
        }, 0.65f);
    }

    /// <summary>
    /// Cycles 1 → 0.5 → 0.1 → 1 using exact float comparisons; any other scale is left unchanged.
    /// </summary>
    public void onAcc() {
        Image img = transform.Find("Panel/top/timeInfo/accBtn").GetComponent<Image>();

        if (_simulator.timeScale == 1)
        {
            _simulator.timeScale = 0.5f;
        }
        else if (_simulator.timeScale == 0.5f)
        {
            _simulator.timeScale = 0.1f;
        }
        else if (_simulator.timeScale == 0.1f) {
            _simulator.timeScale = 1;
        }

        _lastTimeScale = _simulator.timeScale;
      
        refreshAccBtn();
   
    }

    /// <summary>
    /// Icons by scale: 0.1 shows fastestIcon, 0.5 fastIcon, 1 normalIcon; any other value keeps the
    /// current sprite.
    /// </summary>
    private void refreshAccBtn() {
        Image img = transform.Find("Panel/top/timeInfo/accBtn").GetComponent<Image>();
        if (_simulator.timeScale == 0.1f)
        {
            img.sprite = fastestIcon;

        }
        if (_simulator.timeScale == 0.5f)
        {
            img.sprite = fastIcon;
        }
        if (_simulator.timeScale == 1)
        {
            img.sprite = normalIcon;
        }
    }

    /// <summary>
    /// At half time the strategy panel gives way to a continue button labelled for the second half,
    /// and no highlights button is shown.
    /// </summary>
    public void hanldeFirstHalfEndEvent(MatchEventVO vo) {
        transform.Find("Panel/bottom/stratege").gameObject.SetActive(false);
        transform.Find("Panel/bottom/continue").gameObject.SetActive(true);

        transform.Find("Panel/bottom/continue/continueBtn/Text").GetComponent<Text>().text = LM.getText("secondHalf");
        transform.Find("Panel/bottom/continue/highLightBtn").gameObject.SetActive(false);
    }

    /// <summary>
    /// At full time the highlights button appears and the continue button's Animator is switched
    /// off.
    /// </summary>
    public void hanldeSecondHalfEndEvent(MatchEventVO vo) {
        transform.Find("Panel/bottom/stratege").gameObject.SetActive(false);
        transform.Find("Panel/bottom/continue").gameObject.SetActive(true);

        transform.Find("Panel/bottom/continue/continueBtn/Text").GetComponent<Text>().text = LM.getText("continue");

        transform.Find("Panel/bottom/continue/highLightBtn").gameObject.SetActive(true);


        transform.Find("Panel/bottom/continue/continueBtn").GetComponentInChildren<Animator>().enabled = false;
    }

    /// <summary>
    /// Ignored unless the continue panel is showing and input is enabled. close() turns off the
    /// raycaster, so repeat clicks during the exit do nothing.
    /// </summary>
    public void onContinue() {
        if (!transform.Find("Panel/bottom/continue").gameObject.activeSelf) {
            return;
        }

        if (!GetComponentInParent<GraphicRaycaster>().enabled) {
            return;
        }

        if (_simulator.isFirstHalf)
        {
            transform.Find("Panel/bottom/stratege").gameObject.SetActive(true);
            transform.Find("Panel/bottom/continue").gameObject.SetActive(false);
            _simulator.startSecondHalf();
        }
        else {
            close();
        }
    }

    /// <summary>
    /// Replays are read from MatchSimulator.instance, and nothing opens when there are none.
    /// </summary>
    public void onHighLights() {
        Debug.Log("highLights: " + MatchSimulator.instance.replays.Count);
        if (MatchSimulator.instance.replays.Count <= 0) {
            return;
        }
        HighLightsView.create(MatchSimulator.instance.replays, _simulator.result);
    }
    /// <summary>
    /// Blocks further input first, plays the hide effects, and scrolls the list back to the top. It
    /// then fades both masks, destroys the view after hideDuration, and starts end-of-round
    /// handling whose callback creates the result view.
    /// </summary>
    void close() {
        GetComponentInParent<GraphicRaycaster>().enabled = false;
        UISlideEffect[] ls = GetComponentsInChildren<UISlideEffect>();
        for (int i = 0; i < ls.Length; i++)
        {
            ls[i].hide(false);
        }

        FBSocreRenderEffect[] ls2 = GetComponentsInChildren<FBSocreRenderEffect>();
        GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1;
        for (int k = 0; k < ls2.Length; k++)
        {
            ls2[k].hide();
        }
        LeagueStatusVO league = CookieForLeague.currentLeagueData;
        transform.Find("Panel/mask").GetComponent<CanvasGroup>().DOFade(0, 0.65f);
        DelayCall.call((p) =>
        {
            Destroy(gameObject);
        }, hideDuration);

        HandleEndOfRoundThread.run(_simulator.result, league.round, () =>
        {
            MyMatchResultView.create(_simulator.result);
        }, true, true);


        _maskBg.DOFade(0,0.65f);

    }

    /// <summary>
    /// Pushes the strategy slider to its maximum; onClickDefence pushes it to its minimum.
    /// </summary>
    public void onClickAttack() {
        Transform stratege = transform.Find("Panel/bottom/stratege");
        Slider slider = stratege.GetComponentInChildren<Slider>();
        slider.value = slider.maxValue;
    }

    public void onClickDefence() {
        Transform stratege = transform.Find("Panel/bottom/stratege");
        Slider slider = stratege.GetComponentInChildren<Slider>();
        slider.value = slider.minValue;
    }

    /// <summary>
    /// Checks in order: the per-match cap of 3, an attempt already pending, an end event, and a
    /// stopped simulator. After that it checks remaining stock: with 2 stored and 2 used, 2 − 2 =
    /// 0, so the match pauses and ItemView.create(1) opens instead of the confirm dialog.
    /// </summary>
    public void onClickGoalAttempt() {
        if (_goalAttemptUsedTime >= 3)
        {
            GameHint.create(LM.getText("haveUsedGoalAttempt"), Color.red);
            return;
        }

        if (MatchSimulator.instance.goalAttempt) {
            return;
        }

        MatchEventVO eventVO = MatchSimulator.instance.currentMatchEvent;
        if (eventVO != null && eventVO.isEndEvent)
        {
            return;
        }
        if (!_simulator.isRunning)
        {
            return;
        }

        LeagueStatusVO leagueStatus = CookieForLeague.currentLeagueData;
        if (leagueStatus.goalAttempt - _goalAttemptUsedTime <= 0)
        {
            _simulator.paused = true;
            ItemView.create(1);
            return;
        }
        ConfirmUseGoalAttemptView.create(confirmUseGoalAttempt,_goalAttemptUsedTime);

    }

    /// <summary>
    /// Repeats the end-event and running checks because the match may have moved on while the
    /// dialog was open. It then sets the pending flag and resets the fly icon's scale, colour and
    /// position for a new flight.
    /// </summary>
    private void confirmUseGoalAttempt()
    {
        MatchEventVO eventVO = MatchSimulator.instance.currentMatchEvent;
        if (eventVO != null && eventVO.isEndEvent)
        {
            return;
        }
        if (!_simulator.isRunning)
        {
            return;
        }
        MatchSimulator.instance.goalAttempt = true;

        goalAttemptBtn.transform.Find("bg").gameObject.SetActive(true);
        goalAttemptBtn.transform.Find("flyIcon").gameObject.SetActive(true);
        goalAttemptBtn.transform.Find("flyIcon").transform.localScale = Vector3.one;
        goalAttemptBtn.transform.Find("flyIcon").GetComponent<Image>().color = Color.white;
        goalAttemptBtn.transform.Find("flyIcon").transform.localPosition = _flyIconOrgPos;

        SoundManager.playSound(SoundManager.instance.btnClick, 0, 1f, 1f);
    }

    /// <summary>
    /// Tweens the icon to a world position over 0.65 s with an InSine ease and calls the callback
    /// when it lands. The displayed count drops at once, without waiting for the tween.
    /// </summary>
    public void onUseGoalAttempt(Vector3 targetPos,System.Action onFlyCompleteCallBack) {
        goalAttemptBtn.transform.Find("bg").gameObject.SetActive(false);

        goalAttemptBtn.transform.Find("flyIcon").DOMove(targetPos, 0.65f).OnComplete(()=> {
            onFlyCompleteCallBack();
        }).SetEase(Ease.InSine);
        
        refreshGoalAttemptNum();

        SoundManager.playSound(SoundManager.instance.goalAttemptFly, 0, 1f, 1f);
    }

    /// <summary>
    /// With 5 stored attempts, the second use raises the used count to 2, so the label shows 5 − 2
    /// = 3.
    /// </summary>
    private void refreshGoalAttemptNum() {
        _goalAttemptUsedTime += 1;

        LeagueStatusVO leagueStatus = CookieForLeague.currentLeagueData;
        int num = leagueStatus.goalAttempt;
        num -=_goalAttemptUsedTime;
        Text txt = goalAttemptBtn.GetComponentInChildren<Text>();
        txt.text = num.ToString();

    }

    /// <summary>
    /// Removes the handlers added in Start, so the session and scene manager stop calling into a
    /// destroyed view.
    /// </summary>
    void OnDestroy() {
        SceneManager.sceneLoaded -= onSceneLoaded;
        LeagueSession.instance.onItemViewShow -= onItemViewShow;
        LeagueSession.instance.onItemViewHide -= onItemViewHide;
    }
}
