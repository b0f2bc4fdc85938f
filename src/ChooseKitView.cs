/*
 * Runs a kit-picker screen for the player's side and the opposing side. Awake registers the view
 * in the static instance, and Start fills the list with kits. The tab handlers onFriend and
 * onEnemy choose which side a pick applies to, and onSelectKit writes the pick into
 * LeagueClothesSession and redraws the avatars. close checks or saves the result and then calls
 * onBack, which plays the exit animations and destroys the object about 1.05 seconds later.
 * OnDestroy clears instance and raises onClose.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class ChooseKitView : MonoBehaviour {

	private bool _chooseFriend = true;
	public GameObject avatarFriend;
	public GameObject avatarEnemy;

	public Button oBtn;
	public Button tBtn;

	public SimpleVList list;
	public Transform pos1;
	public Transform pos2;
	public Transform pos0;

	public bool forNextMatch = false;

	public System.Action onClose;

	int _myKit;

	public static ChooseKitView instance;

	/// <summary>
	/// Loads the prefab from Resources and instantiates it. forNextMatch is set after Instantiate,
	/// so Awake has already run but no kit can have been picked yet.
	/// </summary>
	public static ChooseKitView create(bool forNextMatch) {
		GameObject asset = Resources.Load<GameObject>("ui/ChooseKitView");
		GameObject instance = GameObject.Instantiate(asset) as GameObject;
		ChooseKitView view = instance.GetComponent<ChooseKitView>();
		view.forNextMatch = forNextMatch;
		return view;
	}



	/// <summary>
	/// instance always points at the newest view, and OnDestroy resets it to null.
	/// </summary>
	void Awake() {
		instance = this;
		avatarFriend.GetComponent<APlayer>().isFriend = true;
		avatarEnemy.GetComponent<APlayer>().isFriend = false;
	}

	// The kits to choose from are those the teams wear, in kit order; the player's side is picked first.
	void Start() {
		// Contains skips repeated kits, so team kits 3, 1, 3, 2 become the list [1, 2, 3].
		System.Collections.Generic.List<int> kits = new System.Collections.Generic.List<int>();
		foreach (TeamVO team in TeamsConfigProxy.instance.getTeamList()) {
			if (!kits.Contains(team.kit))
				kits.Add(team.kit);
		}
		kits.Sort();
		list.dataProvider = DataProviderUtil.getDataProvier(kits);
		refreshView();
		refreshAvatar();
	}

	public void onFriend() {
		SoundManager.playSound(SoundManager.instance.btnClick);
		_chooseFriend = true;
		refreshView();
	}
	public void onEnemy() {
		SoundManager.playSound(SoundManager.instance.btnClick);
		_chooseFriend = false;
		refreshView();
	}

	public bool chooseFriendKit {
		get {
			return _chooseFriend;
		}
	}

	void refreshView() {
		// Each button's interactable flag follows the chosen side: oBtn is true only while the own
		// side is chosen, and tBtn is true only while the other side is.
		oBtn.interactable = _chooseFriend;
		tBtn.interactable = !_chooseFriend;

		// The chosen avatar is lit at 0.85 with white text, and the other is dimmed to 0.1 with
		// gray text. The avatars need children named "shadow" and "cator", which are shown only on
		// the chosen side.
		avatarFriend.GetComponentInChildren<Light>().intensity = _chooseFriend ? 0.85f : 0.1f;
		avatarEnemy.GetComponentInChildren<Light>().intensity = !_chooseFriend ? 0.85f : 0.1f;

		avatarFriend.GetComponentInChildren<TextMesh>().color = _chooseFriend ? Color.white : Color.gray;
		avatarEnemy.GetComponentInChildren<TextMesh>().color = !_chooseFriend ? Color.white : Color.gray;


		avatarFriend.transform.Find("shadow").gameObject.SetActive(_chooseFriend);
		avatarEnemy.transform.Find("shadow").gameObject.SetActive(!_chooseFriend);


		avatarFriend.transform.Find("cator").gameObject.SetActive(_chooseFriend);
		avatarEnemy.transform.Find("cator").gameObject.SetActive(!_chooseFriend);
	}

	/// <summary>
	/// The enemy avatar's clothes are refreshed only while it is active in the hierarchy.
	/// </summary>
	public void refreshAvatar() {
		avatarFriend.GetComponentInChildren<ClothManager>().refreshView();
		if (avatarEnemy.activeInHierarchy) {
			avatarEnemy.GetComponentInChildren<ClothManager>().refreshView();
		}
	}

	/// <summary>
	/// In next-match mode the screen will not close while both kits are equal: it shows an alert
	/// and stays open.
	/// </summary>
	public void close() {
		if (forNextMatch) {
			if (LeagueClothesSession.myKit == LeagueClothesSession.enemeyKit) {
				Alert.create(LM.getText("sameKitAlert"));
				return;
			}
		} else {
			// Outside next-match mode only the own kit is stored, and once one has been selected (kits
			// start at 1; 0 is none) it is written to the saved league data here, not on each selection.
			if (_myKit > 0) {
				CookieForLeague.currentLeagueData.kit = _myKit;
				CookieForLeague.saveCurrentLeague();
			}
		}
		onBack();
	}


	/// <summary>
	/// Disabling the GraphicRaycaster blocks further clicks and also makes Update ignore Escape.
	/// Destroy is scheduled 1.05 seconds out, while the avatars slide 5 units past pos1 and pos2
	/// after a 0.15 second delay.
	/// </summary>
	public void onBack() {
		RenderAppearEffect[] arr = GetComponentsInChildren<RenderAppearEffect>();
		for (int i = 0; i < arr.Length; ++i) {
			arr[i].disappear();
		}
		GetComponent<GraphicRaycaster>().enabled = false;
		DelayCall.call((p)=>{
			Destroy(gameObject);
		}, 1.05f);
		hideBtn();
		avatarFriend.transform.DOMoveX(pos1.position.x - 5, 0.95f).SetDelay(0.15f);
		avatarEnemy.transform.DOMoveX(pos2.position.x + 5, 0.95f).SetDelay(0.15f);
	}

	public void hideBtn() {
		transform.Find("Panel/btnBg").GetComponent<Animator>().SetTrigger("hide");
		transform.Find("Panel/tab").GetComponent<CanvasGroup>().DOFade(0, 0.8f);
	}

	void Update() {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			// Escape acts as back only while the raycaster is still enabled, so repeated presses
			// cannot restart the exit.
			if(GetComponent<GraphicRaycaster>().enabled){
				onBack();
			}
		}
	}

	/// <summary>
	/// In next-match mode the pick goes to whichever side the tab selects. Otherwise it always sets
	/// the own kit and also keeps it in _myKit so close can save it.
	/// </summary>
	public void onSelectKit(int id) {
		if (forNextMatch) {
			if (chooseFriendKit) {
				LeagueClothesSession.myKit = id;
				Debug.LogWarning("set friend kit for league " + LeagueClothesSession.myKit);
			} else {
				LeagueClothesSession.enemeyKit = id;
				Debug.LogWarning("set enemy kit for league " + LeagueClothesSession.enemeyKit);
			}
		} else {
			//it is save cookie
			LeagueClothesSession.myKit = id;
			Debug.LogWarning("set friend kit for league " + LeagueClothesSession.myKit);

			_myKit = id;
		}
		refreshAvatar();
	}

	/// <summary>
	/// Destruction comes from the delayed call in onBack, so onClose fires about 1.05 seconds after
	/// onBack.
	/// </summary>
	void OnDestroy() {
		instance = null;
		if (onClose != null) {
			onClose();
		}
	}
}
