/*
 * Shows the season-end review of the player's contract targets: team placing, goals, assists, shot
 * accuracy and pass success. Each result is revealed with a staggered pop animation. Every failed
 * target takes 20% of the contract's final award off the coins shown. After the reveals, a status
 * panel and the bottom section appear. Continuing pays the remaining coins once, marks the award
 * as taken, saves the league and returns to the league main view. The view destroys itself at once
 * if the final award was already collected.
 */
using UnityEngine;

using DG.Tweening;


/**赛季目标结果*/
public class ContractResultView : MonoBehaviour
{
	private ContractVO contract;

	/// <summary>
	/// Starts true; checkIsDone clears it when any target fails, and Start reads it afterwards.
	/// </summary>
	private bool _isAllDone = true;

	public Color doneColor;
	public Color undoneColor;

	/// <summary>
	/// Instantiate runs Awake before contract is assigned here, so Awake's award check happens with
	/// contract still unset.
	/// </summary>
	public static ContractResultView create(ContractVO cvo)
	{
		GameObject prefab = Resources.Load<GameObject>("ui/league/ContractResultView");
		GameObject go = GameObject.Instantiate(prefab) as GameObject;
		ContractResultView rv = go.GetComponent<ContractResultView>();
		rv.contract = cvo;
		return rv;
	}

	private bool _hiding;
	void Awake()
    {
		if(CookieForLeague.currentLeagueData.finalAwardGot)
		{
			Debug.LogWarning("You have got final award !");
			Destroy(this.gameObject);
			return;
		}

    }

	private int _coins;
	void Start()
	{
		if(contract == null)
		{
			// When built from the prefab without create, the current league's own contract is
			// used.
			contract = CookieForLeague.currentLeagueData.myContract;
		}
		// _coins starts at the full award. Only the reveal animations in show lower it.
		_coins = contract.finalAward;

		transform.Find("Panel/top").GetComponentInChildren<UnityEngine.UI.Text >().text = TeamsConfigProxy.instance.getTeamVOByID(CookieForLeague.currentLeagueData.myTeam).name ;

		Transform expectationT = transform.Find("Panel/expection");
		// A negative teamOrder means the target is to avoid relegation. 1 uses its own text. Any
		// other value is passed into the c_teamOrder template.
		expectationT.Find("teamOrder").GetComponentInChildren<UnityEngine.UI.Text >().text = (contract.teamOrder<0 ? LM.getText("keepLeague") : ((contract.teamOrder == 1) ? LM.getText("c_teamOrder1") : LM.getText("c_teamOrder",contract.teamOrder)));
		expectationT.Find("goalNum").GetComponentInChildren<UnityEngine.UI.Text >().text = LM.getText("c_goalNum",contract.goalNum.ToString());
		expectationT.Find("assistNum").GetComponentInChildren<UnityEngine.UI.Text >().text = LM.getText("c_assitNum",contract.assistNum.ToString());
		expectationT.Find("goalRatio").GetComponentInChildren<UnityEngine.UI.Text >().text = LM.getText("c_goalRatio",Mathf.RoundToInt(contract.goalRatio*100));
		expectationT.Find("passRatio").GetComponentInChildren<UnityEngine.UI.Text >().text = LM.getText("c_passRatio",Mathf.RoundToInt(contract.passRatio*100));
		expectationT.Find("award/Image/coinTxt").GetComponentInChildren<UnityEngine.UI.Text >().text = _coins.ToString();

		checkIsDone();

		// The colour and text are set at once, but the status panel stays hidden until the delayed
		// call in checkIsDone shows it.
		transform.Find("Panel/status/bg").GetComponent<UnityEngine.UI.Image >().color = _isAllDone?doneColor:undoneColor;
		transform.Find("Panel/status/Text").GetComponent<UnityEngine.UI.Text >().text = _isAllDone?LM.getText("allContractDone"):LM.getText("allContractUnDone");

	}

	private void checkIsDone()
	{
		// Status and bottom are hidden during the reveal, then shown again 4.5 s later, after the
		// last reveal (3.7 s) has started.
		transform.Find("Panel/status").gameObject.SetActive(false);
		transform.Find("Panel/bottom").gameObject.SetActive(false);
		LeagueStatusVO result = CookieForLeague.currentLeagueData;
		Transform expectationT = transform.Find("Panel/expection");
		System.Collections.Generic.List<float> delayArr = new System.Collections.Generic.List<float>(){0.8f,1.5f,2.3f,3.0f,3.7f};
		int playerOrder = StatisticsUtil.teamOrder;
		// A lower order number is a better finish. For example, finishing 3rd against a target of
		// 4 counts as done.
		bool teamDone = playerOrder <= contract.teamOrder;
		if(contract.teamOrder < 0)
		{
			if(StatisticsUtil.isInDegrade(result.myTeam, null))
			{
				teamDone = false;
			}
			else
			{
				teamDone = true;
			}
		}
		expectationT.Find("teamOrder/result/done").gameObject.SetActive(teamDone);
		expectationT.Find("teamOrder/result/undone").gameObject.SetActive(!teamDone);
		// Both markers are animated, but only the active one plays a sound or changes coins in
		// show's OnStart.
		show(expectationT.Find("teamOrder/result/done"),delayArr[0]);
		show(expectationT.Find("teamOrder/result/undone"),delayArr[0]);
		if(!teamDone)
			_isAllDone = false;

		bool goalNumDone = result.playerGoals >= contract.goalNum;
		expectationT.Find("goalNum/result/done").gameObject.SetActive(goalNumDone);
		expectationT.Find("goalNum/result/undone").gameObject.SetActive(!goalNumDone);
		show(expectationT.Find("goalNum/result/done"),delayArr[1]);
		show(expectationT.Find("goalNum/result/undone"),delayArr[1]);
		if(!goalNumDone)
			_isAllDone = false;

		bool assistNumDone = result.playerAssists >= contract.assistNum;
		expectationT.Find("assistNum/result/done").gameObject.SetActive(assistNumDone);
		expectationT.Find("assistNum/result/undone").gameObject.SetActive(!assistNumDone);
		show(expectationT.Find("assistNum/result/done"),delayArr[2]);
		show(expectationT.Find("assistNum/result/undone"),delayArr[2]);
		if(!assistNumDone)
			_isAllDone = false;

		HistroyVO hvo = MakeHistroyVOUtil.make(result);
		// Accuracy is rounded to whole percent before comparing. For example, 0.456 becomes 46,
		// which meets a 0.45 target (45).
		bool goalRatioDone = Mathf.RoundToInt(new HistoryParser(hvo).playerAccurate*100) >= contract.goalRatio * 100;
		expectationT.Find("goalRatio/result/done").gameObject.SetActive(goalRatioDone);
		expectationT.Find("goalRatio/result/undone").gameObject.SetActive(!goalRatioDone);
		show(expectationT.Find("goalRatio/result/done"),delayArr[3]);
		show(expectationT.Find("goalRatio/result/undone"),delayArr[3]);
		if(!goalRatioDone)
			_isAllDone = false;
		
		bool passRatioDone = Mathf.RoundToInt(new HistoryParser(hvo).passSucessRatio*100) >= contract.passRatio * 100;
		expectationT.Find("passRatio/result/done").gameObject.SetActive(passRatioDone);
		expectationT.Find("passRatio/result/undone").gameObject.SetActive(!passRatioDone);
		show(expectationT.Find("passRatio/result/done"),delayArr[4]);
		show(expectationT.Find("passRatio/result/undone"),delayArr[4]);
		if(!passRatioDone)
			_isAllDone = false;

		DelayCall.call( p=>{
			transform.Find("Panel/status").gameObject.SetActive(true);
			transform.Find("Panel/bottom").gameObject.SetActive(true);

			SoundManager.playSound(SoundManager.instance.tab);
		} , 4.5f);
	}

	/// <summary>
	/// Pops t from zero scale to full after delay. When the pop starts on an active "undone"
	/// marker, it plays the error sound, takes off (int)(finalAward*0.2f) and animates the coin
	/// text. For example, an award of 1000 with two failures ends at 600.
	/// </summary>
	private void show(Transform t,float delay)
	{
		t.localScale = Vector3.zero;
		t.transform.DOScale(1,0.35f).SetEase(Ease.OutBack).SetDelay(delay).OnStart(()=>{
			if(t.gameObject.activeSelf)
			{
				if(t.gameObject.name.IndexOf("undone") != -1)
				{
					SoundManager.playSound(SoundManager.instance.error,0,0.8f);
					_coins -= (int)(contract.finalAward*0.2f);
					refreshCoin();
				}
				else
				{
					SoundManager.playSound(SoundManager.instance.dong);
				}
			}
		});
	}

	public void onContinue()
	{
		// _hiding blocks repeat clicks, so the coins are granted at most once for this view.
		if(_hiding)
			return;

		_hiding = true;

		SoundManager.playSound(SoundManager.instance.btnClickSound);

		// Coins are added and finishContract is set only if the award has not been collected.
		// finalAwardGot is then set either way before saving.
		if(!CookieForLeague.currentLeagueData.finalAwardGot)
		{
			CoinUtil.changeCoin(_coins,false);
			LeagueSession.instance.onCoinChange();
			CookieForLeague.currentLeagueData.finishContract = true;
		}
		CookieForLeague.currentLeagueData.finalAwardGot = true;
		CookieForLeague.saveCurrentLeague(true);

		transform.GetComponentInChildren<UISlideEffect>().hide(SlideDirection.leftToRight, true);
		// Waits one second for the slide-out, then opens the league main view unless one already
		// exists.
		DelayCall.call(p=>{
			if(LeagueMainView.instance == null)
				LeagueMainView.create();
		},1);
	}

	private void refreshCoin()
	{
		// The tween starts from the number currently shown, so consecutive deductions continue
		// smoothly. If the text does not parse, it starts from 0.
		UnityEngine.UI.Text txt = transform.Find("Panel/expection/award/Image/coinTxt").GetComponent<UnityEngine.UI.Text >();
		int from = 0;
		int.TryParse(txt.text,out from);
		DOTween.To(() => from, p => {
			from= p;
			txt.text =  from.ToString();
		}, _coins, 0.5f);
	}
	
}
