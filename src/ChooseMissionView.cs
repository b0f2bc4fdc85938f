/*
 * Builds a page-selection screen from a prefab. Start makes one list entry for each positive page
 * key in the level manager. onBack fades the screen out and, after a delay, destroys it and opens
 * the start page.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChooseMissionView : MonoBehaviour {
	SimpleVList _list;
	public ChooseMissionView() {
	}
	
	public static ChooseMissionView create() {
		GameObject prf = Resources.Load<GameObject>("ui/ChooseMissionView");
		GameObject go = Object.Instantiate(prf);
		return go.GetComponent<ChooseMissionView>();
	}
	
	void Start () {
		_list = this.GetTUI<SimpleVList>("Panel/mask/list");
		List<MissionPageVO> dataArr = new List<MissionPageVO>();
		foreach(int page in LevelManager.instance.pageDic.Keys) {
			MissionPageVO vo = new MissionPageVO();
			vo.page = page;
			// Keys of zero or less get no entry.
			if (vo.page > 0)
				dataArr.Add(vo);
		}
		_list.dataProvider = DataProviderUtil.getDataProvier(dataArr);
	}
	public void onBack() {
		RenderAppearEffect[] rs = GetComponentsInChildren<RenderAppearEffect>();
		for (int i = 0;i < rs.Length;i++) {
			rs[i].disappear();
		}
		// Turning raycasting off blocks clicks during the exit, and Update then ignores further
		// Escape presses, so onBack runs once.
		GetComponent<GraphicRaycaster>().enabled = false;
		DelayCall.call((object p)=>{
			Destroy(this.gameObject);
			StartPageView.create();
		}, 1);
		hideBtn();
	}
	public void hideBtn() {
		transform.Find("Panel/btnBg").GetComponent<Animator>().SetTrigger("hide");
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape) && GetComponent<GraphicRaycaster>().enabled)
			onBack();
	}
}
