/*
 * Replay list screen: it lists the current save slot's replays, shows their count against the
 * slot's maximum, and starts playback of one replay or all of them. The view survives scene loads,
 * hides its canvas while KickScene is active and shows it in any other scene. Closing fades the UI
 * out, then destroys the view and opens MoreView once the hide animation has had time to run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class ReplayView :MonoBehaviour{

	public static ReplayView instance;
	public bool autoShowAddView = false;
	public int num;
	public static ReplayView create(bool autoShowAddView = false){
		GameObject obj = Resources.Load<GameObject>("ui/replay/ReplayView");
		GameObject _ins = Instantiate(obj);
		ReplayView view = _ins.GetComponent<ReplayView>();
		view.autoShowAddView = autoShowAddView;
		return view;
	}

	void Awake(){
		instance = this;
		// Keeps the view alive while playSingle or playAll moves to the match scene.
		DontDestroyOnLoad(this.gameObject);
	}
	// Use this for initialization
	void Start () {
		refreshView();
		if(autoShowAddView){
			AddReplaySlotsView.create();
		}
		// OnDestroy unsubscribes this handler; without that, it would outlive the destroyed view.
		SceneManager.sceneLoaded += onSceneLoaded;
	}

	private void onSceneLoaded(Scene arg0, LoadSceneMode arg1){
		GetComponent<Canvas>().enabled = arg0.name !="KickScene";
	}

	void refreshView(){
		List<ReplaySimpleData> list = CookieForReplay.getReplayList(CookieForLeague.currentLeagueData.saveSlotID);
		GetComponentInChildren<SimpleVList>().dataProvider = DataProviderUtil.getDataProvier(list);

		num = list.Count;
		refreshReplayNum();
	}

	public void onClose(){
		SoundManager.playSound(SoundManager.instance.btnClick);
		hide();
		DelayCall.call(delegate (object p) {
			GameObject.Destroy(gameObject);
			MoreView.create();
		},hideDuration);
	}

	void hide(){
		transform.Find("Panel/hint").GetComponent<CanvasGroup>().DOFade(0f,0.5f);
		GetComponentInParent<GraphicRaycaster>().enabled = false;
		UISlideEffect[] slideList = GetComponentsInChildren<UISlideEffect>();
		for(int i=0 ;i<slideList.Length ;i++){
			slideList[i].hide(false);
		}
		FBSocreRenderEffect[] effects = GetComponentsInChildren<FBSocreRenderEffect>();
		for(int i=0 ;i<effects.Length ;i++){
			effects[i].hide();
		}
		GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1;
	}

	/// <summary>
	/// The duration scales at 0.08 s per row effect and is clamped to 0.6–1 s: 5 rows give 0.4,
	/// raised to 0.6; 10 give 0.8; 20 give 1.6, cut to 1.
	/// </summary>
	float hideDuration{get{
		FBSocreRenderEffect[] effects = GetComponentsInChildren<FBSocreRenderEffect>();
		float d =  effects.Length * 0.08f;
		d = Mathf.Clamp(d ,0.6f,1f);
		return d;	
	}}

	public void playAll(){
		// num counts every replay, including ones saved under another version; the play-all button
		// is enabled only when at least one replay matches the current version.
		if( num <=0 ){
			return;
		}
		GameSession.mode = GameMode.REPLAY;
		GameSession.isReplay = true;
		new GameObject().AddComponent<ReplayAllControler>();

		SoundManager.playSound(SoundManager.instance.btnClickSound);
	}

	public void playSingle(string name){
		ReplayLoader.create(name,delegate (ReplayData p) {
			// A null result from an unreadable or missing file leaves the view unchanged.
			if( p != null){
				GameSession.mode = GameMode.REPLAY;
				GameSession.isReplay = true;
				ReplayManager.data = p;
				UnityEngine.SceneManagement.SceneManager.LoadScene("KickScene");
			}

		});
	}

	public void onDeleteReplay(){
		// Called after a row is deleted; the count is adjusted locally instead of being re-read,
		// and it never drops below zero.
		num --;
		if( num <0){
			num = 0;
		}
		refreshReplayNum();
	}

	void refreshReplayNum(){
		transform.Find("Panel/top").GetComponentInChildren<Text>().text = LM.getText("replays")+"("+num+"/"+CookieForLeague.currentLeagueData.maxReplays+")";

		List<ReplaySimpleData> list = CookieForReplay.getReplayList(CookieForLeague.currentLeagueData.saveSlotID);
		int avialable = list.FindAll(delegate(ReplaySimpleData p) {
			return p.avialiable;
		}).Count;
		//刷新按钮状态
		transform.Find("Panel/bottom/playAllBtn").GetComponent<Button>().interactable = avialable > 0;
		transform.Find("Panel/hint").gameObject.SetActive(avialable <= 0);
		transform.Find("Panel/hint").GetComponent<CanvasGroup>().alpha = 0;
		transform.Find("Panel/hint").GetComponent<CanvasGroup>().DOFade(1,0.5f);
	}

	public void addMoreSlots(){
		AddReplaySlotsView.create();
	}

	void OnDestroy(){
		SceneManager.sceneLoaded -= onSceneLoaded;
		GameSession.mode = GameMode.LEAGUE;
		instance = null;
	}

}
