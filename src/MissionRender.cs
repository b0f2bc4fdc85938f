/*
 * Shows a level number in black when its levelData is set and in gray when it is null. Clicking
 * logs the level only when levelData is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionRender : ARender {
	Text _lvTxt;
	public MissionRender() {
	}
	
	void Start () {
		_lvTxt = transform.Find("lvTxt").GetComponent<Text>();
	}
	protected override void refreshView() {
		base.refreshView();
		MissionVO vo = data as MissionVO;
		_lvTxt.text = vo.level.ToString();
		if (vo.levelData == null)
			_lvTxt.color = Color.gray;
		else
			_lvTxt.color = Color.black;
	}
	public override void onClickRender ()
	{
		MissionVO vo = data as MissionVO;
		if (vo.levelData != null) {
			Debug.Log(vo.level);
		}
	}
}
