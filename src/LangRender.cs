/*
 * List entry for one language whose data is the language index, used for the label, the icon and
 * the selected highlight. Clicking sends onChooseLang with that index up the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangRender : ARender
{
	public UnityEngine.Sprite[] iconArr;

	public LangRender()
	{
	}

	protected override void refreshView()
	{
		base.refreshView();
		this.refresh();
	}

	public void refresh()
	{
		int num = (int)this.data;
		base.GetComponentInChildren<Text>().text = LM.getText("lang" + num);
		// An index outside iconArr keeps the existing icon.
		if (num >= 0 && num < this.iconArr.Length)
		{
			((Image)base.transform.Find("icon").GetComponent<Image>()).sprite = this.iconArr[num];
		}
		if (LM.CURRENT_LANG == num)
		{
			// The current language gets a blue tint and the selected marker.
			base.GetComponent<Image>().color = new UnityEngine.Color(0.4627451f, 0.7764706f, 1f, 1f);
			base.transform.Find("selectedImg").gameObject.SetActive(true);
		}
		else
		{
			base.GetComponent<Image>().color = UnityEngine.Color.white;
			base.transform.Find("selectedImg").gameObject.SetActive(false);
		}
	}

	public override void onClickRender()
	{
		base.onClickRender();
		base.SendMessageUpwards("onChooseLang", (int)this.data);
	}
}
