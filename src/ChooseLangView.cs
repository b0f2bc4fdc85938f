/*
 * Lists the selectable languages in a SimpleVList. Choosing one switches the language through
 * SwitchLangCommand, starts closing the panel and refreshes every LangRender under it. Closing
 * zooms the panel out and opens StartPageView after 0.8 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChooseLangView : MonoBehaviour
{

	static public ChooseLangView create()
	{
		GameObject view = Resources.Load<GameObject>("ui/league/ChooseLangView");
		GameObject viewPanel = (GameObject)Instantiate(view);
		ChooseLangView cmp = viewPanel.GetComponent<ChooseLangView>() as ChooseLangView;
		return cmp;
	}
	
	void Start()
	{
		List<int> dataList = new List<int>();
		// Ids run from 0 to LM.LANG_ARR.Length - 2, so the last array entry is not offered.
		for (int j=0; j < LM.LANG_ARR.Length - 1; j++)
		{
			dataList.Add(j);
		}
		transform.GetComponentInChildren<SimpleVList>().dataProvider = DataProviderUtil.getDataProvier(dataList);
	}
	
	public void onChooseLang(int langID)
	{
		new SwitchLangCommand().excute(langID);
		this.onClose();
		Debug.Log("chooseLang " + langID);
		SoundManager.playSound(SoundManager.instance.btnClick, 0f, 1f, 1f);
		// This runs after onClose has started the zoom-out, so the labels redraw in the new
		// language while the panel hides.
		LangRender[] langRenders = GetComponentsInChildren<LangRender>();
		for (int i = 0; i < langRenders.Length; i++) {
			langRenders[i].refresh();
		}
		
	}
	
	
	public void onClose()
	{
		SoundManager.playSound(SoundManager.instance.btnClickSound, 0f, 1f, 1f);
		GetComponentInChildren<UIZoomEffect>().hide(true);
		DelayCall.call(delegate(object p){
			StartPageView.create();
		}, 0.8f, null);
	}
}
