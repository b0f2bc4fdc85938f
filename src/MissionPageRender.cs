/*
 * Draws one page entry: its number, up to three saved stars, and a gray tint while the page is
 * locked. Clicking an unlocked page fades the list and then starts that page's challenge.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionPageRender : ARender {
	public MissionPageRender() {
	}
	
	void Start () {
		refreshView();
	}
	protected override void refreshView() {
		base.refreshView();
		MissionPageVO vo = data as MissionPageVO;
		transform.Find("Panel/lvTxt").GetComponent<Text>().text = vo.page.ToString();
		// With a saved count of 2, star1 and star2 show and star3 is hidden.
		for(int i = 1;i <= 3;i++)
			transform.Find("Panel/star" + i).gameObject.SetActive(Cookie.getPageStar(vo.page) >= i);
		transform.Find("Panel").GetComponent<Image>().color = Cookie.unlocked(vo.page) ? Color.white : Color.gray;
	}
	public override void onClickRender ()
	{
		MissionPageVO vo = data as MissionPageVO;
		if (!Cookie.unlocked(vo.page))
			return ;
		Debug.Log("choosed page " + vo.page);
		BlockCanvas.instance.show(1);
		// Effects are gathered from the parent, so every sibling entry fades and not just this
		// one.
		RenderAppearEffect[] rs = transform.parent.GetComponentsInChildren<RenderAppearEffect>();
		for (int i = 0;i < rs.Length;i++) {
			rs[i].disappear();
		}
		DelayCall.call((object p)=>{
			new StartChallengeCommand().excute(vo.page);
		}, 1);
		GetComponentInParent<ChooseMissionView>().hideBtn();
		SoundManager.playSound(SoundManager.instance.btnClickSound);
	}
}
