/*
 * Shows the league's mail list and opens contract details from it. Awake registers the static
 * instance and flags a refresh, and Update rebuilds the list on the next frame after a flag is
 * set. close plays the hide effects, then after one second destroys the view and opens either an
 * ItemView tab chosen by the go flags or the league main view. Contract screens hide this canvas
 * and call showAgain to fade it back in.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class MailView : MonoBehaviour {
	public static MailView instance;
	/// <summary>
	/// Set by Awake and forceRefresh, and cleared by Update after refreshView, so several requests
	/// in one frame cause a single rebuild.
	/// </summary>
	bool _needUpdate;
	bool _hiding;
	float _startTime;

	// 详情界面看完之后进入哪个界面
	public bool goItemView;
	public bool goGtView;
	public bool goExpView;
	
	public static MailView create() {
		GameObject prefab = Resources.Load<GameObject>("ui/league/MailView");
		GameObject go = GameObject.Instantiate(prefab);
		MailView view = go.GetComponent<MailView>();
		return view;
	}

	public void forceRefresh() {
		_needUpdate = true;
	}

	void Awake() {
		instance = this;
		_needUpdate = true;
	}

	// Use this for initialization
	void Start () {
		_startTime = Time.time;
		transform.Find("mask/noMailHint").gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if (_needUpdate) {
			refreshView();
			_needUpdate = false;
		}
	}

	void refreshView() {
		List<MailVO> mails = new List<MailVO>(CookieForLeague.currentLeagueData.mails.ToArray());
		// Sorts by key id*10, plus 1 when unread, largest first: id 4 read gives 40, id 3 unread
		// 31, id 3 read 30, so newer ids lead and unread comes first among equal ids.
		mails.Sort((MailVO p1, MailVO p2) => {
			int i1 = p1.id * 10;
			int i2 = p2.id * 10;
			if (!p1.readed) i1 += 1;
			if (!p2.readed) i2 += 1;
			if (i1 > i2) {
				return -1;
			} else if (i1 < i2) {
				return 1;
			} else {
				return 0;
			}
		});
		transform.GetComponentInChildren<SimpleVList>().dataProvider = DataProviderUtil.getDataProvier(mails);
		transform.Find("mask/noMailHint").gameObject.SetActive(mails.Count == 0);
	}
	
	public void addMail(MailVO mail) {
		SimpleVList list = GetComponentInChildren<SimpleVList>();
		list.addData(mail);
		// Scrolls to the top after 0.05 seconds, but only if this view is still the live instance.
		DelayCall.call(delegate(System.Object p) {
			if (instance == this && instance != null) {
				GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1;
			}
		
		}, 0.05f);
	}
	
	public void close() {
		// Ignores closes within 0.8 seconds of Start, and repeated closes while already hiding.
		if (Time.time - _startTime < 0.8f) {
			return;
		}
		if (_hiding) {
			return;
		}
		transform.Find("mask/noMailHint").gameObject.SetActive(false);
		_hiding = true;
		// Disabling the raycaster blocks clicks while the hide animations run.
		GetComponentInParent<GraphicRaycaster>().enabled = false;
		UISlideEffect[] comps = GetComponentsInChildren<UISlideEffect>();
		for (int i = 0 ; i < comps.Length ; i++) {
			comps[i].hide();
		}
		
		MailRender[] renders = GetComponentsInChildren<MailRender>();
		for (int i = 0 ; i < renders.Length ; i++) {
			renders[i].hide();
		}
		GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1;
		// Waits one second so the hide effects can play. The flags are checked in order, item,
		// then gt, then exp, and the first one set picks the tab.
		DelayCall.call(delegate(System.Object p) {
			Destroy(gameObject);
			if (goItemView) {
				ItemView.create(0);
			} else if (goGtView) {
				ItemView.create(1);
			} else if (goExpView) {
				ItemView.create(2);
			} else {
				LeagueMainView.create();
			}
		}, 1);
	}
	
	public void onCheckContract(PendingContractVO C, ContractDetailViewType type) {
		if (C != null) {
			ContractDetailView view = ContractDetailView.create(C, showAgain);
			view.type = type;
			// Hides this view while the detail view is open; showAgain turns it back on.
			GetComponent<Canvas>().enabled = false;
		}
	}
	
	public void onMyContract() {
		PendingContractVO C = new PendingContractVO();
		C.contract  = CookieForLeague.currentLeagueData.myContract;
		C.canNegotiate = false;
		C.team = CookieForLeague.currentLeagueData.myTeam;
		C.isCurrentSeaonContract = true;
		onCheckContract(C, ContractDetailViewType.SIGLE_CONTRACT);
	}
	
	public void onNextContract() {
		if (CookieForLeague.currentLeagueData.nextContract != null) {
			onCheckContract(CookieForLeague.currentLeagueData.nextContract, ContractDetailViewType.SIGLE_CONTRACT);
		} else {
			Alert.create(LM.getText("noNextContract"));
		}
	}
	
	public void onAllContract() {
		
	}
	
	void OnDestroy() {
		instance = null;
	}
		
	private void showAgain() {
		// The instance check skips the fade if this view was destroyed in the meantime.
		if (instance == this && instance != null) {
			GetComponent<Canvas>().enabled = true;
			GetComponent<Canvas>().GetComponent<CanvasGroup>().alpha = 0;
			GetComponent<Canvas>().GetComponent<CanvasGroup>().DOFade(1, 0.4f);
		}
	}
}
