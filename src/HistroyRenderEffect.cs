/*
 * Delays the score effect by 1.15 seconds and lets hide cancel it before it appears; once shown,
 * the parent switches from its layout element to the vertical layout group.
 */
using UnityEngine;
using UnityEngine.UI;

public class HistroyRenderEffect : FBSocreRenderEffect
{
	private bool _hide;

	private bool _shown;

	public HistroyRenderEffect()
	{
	}

	protected override void Start()
	{
		base.Invoke("show", 1.15f);
	}

	protected override void onShown()
	{
		if (this._hide)
		{
			return;
		}
		base.onShown();
		this._shown = true;
		((VerticalLayoutGroup)base.transform.parent.GetComponent<VerticalLayoutGroup>()).enabled = true;
		((LayoutElement)base.transform.parent.GetComponent<LayoutElement>()).enabled = false;
	}

	public override void hide()
	{
		base.CancelInvoke("show");
		// Set even before showing, so a late onShown then does nothing.
		this._hide = true;
		if (this._shown)
		{
			base.hide();
		}
	}

	public bool hided
    {
        get { return this._hide; }
    }
}
