/*
 * League options menu that shows the player's kit and sends buttons to other screens. Most
 * navigation buttons call onClose to play hide effects, then wait hideDuration before creating the
 * next view or loading StartScene. The kit and contract buttons instead hide the canvas and
 * restore it with a fade when that screen closes. OnDestroy sets _destroyed so a late kit callback
 * leaves a destroyed view alone.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class MoreView : MonoBehaviour {
	bool _destroyed;
	/// <summary>
	/// Delay in seconds between starting the hide effects and opening the next screen.
	/// </summary>
	float hideDuration = 0.7f;
	
	public static MoreView create() {
		GameObject prefab = Resources.Load<GameObject>("ui/league/MoreView");
		GameObject go = GameObject.Instantiate(prefab);
		MoreView view = go.GetComponent<MoreView>();
		return view;
	}

	void Awake() {
		// Creates the top bar only if none exists yet.
		if (TopMainView.instance == null) {
			TopMainView.create();
		}
	}

	// Use this for initialization
	void Start () {
		int kit = TeamsConfigProxy.instance.getTeamVOByID(CookieForLeague.currentLeagueData.myTeam).kit;
		// A league kit above zero replaces the team's default: kit 5 loads "kits/5", while 0 keeps
		// the team kit.
		if (CookieForLeague.currentLeagueData.kit > 0) {
			kit = CookieForLeague.currentLeagueData.kit;
		}
		transform.Find("Panel/kitBtn/Button/kitIcon").GetComponent<Image>().sprite = Resources.Load<Sprite>("kits/" + kit);
	}
	
	public void onMainMenu() {
		onClose();
		// The quit command runs at once, and only the scene load waits for the hide effects.
		new QuitLeagueCommand().excute();
		DelayCall.call(delegate (object p) {
			SceneManager.LoadScene("StartScene");
		}, hideDuration);
		SoundManager.playSound(SoundManager.instance.btnClickSound, 0, 1, 1);
	}
	
	public void onGPlay() {
		SoundManager.playSound(SoundManager.instance.btnClickSound, 0, 1, 1);
		GPlayService.instance.ConnectService();
	}
	
	public void onReplay() {
		onClose();
		DelayCall.call(delegate(object p) {
			ReplayView.create(false);
		}, hideDuration);
		SoundManager.playSound(SoundManager.instance.btnClickSound, 0, 1, 1);
	}
	
	public void onSKill() {
		onClose();
		DelayCall.call(delegate(object p) {
			SkillView.create(true);
		}, hideDuration);
		SoundManager.playSound(SoundManager.instance.btnClickSound, 0, 1, 1);
	}

	public void onKit() {
		GetComponent<Canvas>().enabled = false;
		ChooseKitView view = ChooseKitView.create(false);
		view.onClose = delegate {
			if (_destroyed == false) {
				GetComponent<Canvas>().enabled = true;
				GetComponent<CanvasGroup>().alpha = 0;
				GetComponent<CanvasGroup>().DOFade(1, 0.5f);
				// Running Start again reloads the icon, so a newly chosen kit shows.
				Start();
			}
		};
		SoundManager.playSound(SoundManager.instance.btnClickSound, 0, 1, 1);
	}
	
	public void showContract() {
		PendingContractVO C = new PendingContractVO();
		C.contract  = CookieForLeague.currentLeagueData.myContract;
		C.canNegotiate = false;
		C.team = CookieForLeague.currentLeagueData.myTeam;
		C.isCurrentSeaonContract = true;
		// Hides the parent canvas, and showAgain fades that same canvas back in.
		GetComponentInParent<Canvas>().enabled = false;
		ContractDetailView view = ContractDetailView.create(C, showAgain);
		view.type = ContractDetailViewType.SIGLE_CONTRACT;
		SoundManager.playSound(SoundManager.instance.btnClickSound, 0, 1, 1);
	}
	
	public void onBack() {
		onClose();
		DelayCall.call(delegate(object p) {
			LeagueMainView.create();
		}, hideDuration);
	}
	
	void onClose() {
		FBSocreRenderEffect[] comps = GetComponentsInChildren<FBSocreRenderEffect>();
		for (int i = 0 ; i < comps.Length ; i++) {
			comps[i].hide();
		}
		// Only the first slide effect found is hidden, but every score render effect is.
		GetComponentInChildren<UISlideEffect>().hide();
	}
	
	void OnDestroy() {
		_destroyed = true;
	}
	
	private void showAgain() {
		GetComponentInParent<Canvas>().enabled = true;
		GetComponentInParent<Canvas>().GetComponent<CanvasGroup>().alpha = 0;
		GetComponentInParent<Canvas>().GetComponent<CanvasGroup>().DOFade(1, 0.6f);
	}
}
