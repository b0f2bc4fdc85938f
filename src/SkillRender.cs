using DG.Tweening;

public class SkillRender : ARender
{
    public SkillRender()
    {
    }

    public void onClickAdd()
    {
        // Sends the one-based slot index upward and sets the "addSkillPointsTuto" flag in
        // PlayerPrefs.
        this.SendMessageUpwards("onClickRenderAdd", this.getDex());
        UnityEngine.PlayerPrefs.SetInt("addSkillPointsTuto", 1);
    }

    /// <summary>
    /// Returns the one-based position among its siblings, so reordering the children changes which
    /// "skill" and "skillTuto" texts are used.
    /// </summary>
    private int getDex()
    {
        for (int i = 0; i < base.transform.parent.childCount; i++)
        {
            if (base.transform.parent.GetChild(i) == base.transform)
            {
                return i + 1;
            }
        }
        return 0;
    }

    private void Start()
    {
        base.transform.Find("Panel/Text").GetComponent<UnityEngine.UI.Text>().text = LM.getText("skill" + this.getDex());
    }

    public void setValue(int value, int points)
    {
        // value is on a 0–100 scale; for example, 45 gives a slider value of 0.45 and the label
        // "45/100".
        base.GetComponentInChildren<UnityEngine.UI.Slider>().value = value / 100f;
        base.transform.Find("Panel/Slider/pTxt").GetComponent<UnityEngine.UI.Text>().text = value + "/" + 100;
        // The button is enabled only below 100 and while points remain.
        base.GetComponentInChildren<UnityEngine.UI.Button>().interactable = (value < 100 && points > 0);
    }

    public void showEffect()
    {
        // Kills the running tweens so that repeated calls restart the pulse. The label grows to 2x
        // over 0.2 s, then returns to 1x over 0.35 s from 0.22 s.
        if (this._tween1 != null)
        {
            this._tween1.Kill(false);
        }
        if (this._tween2 != null)
        {
            this._tween2.Kill(false);
        }
        this._tween1 = base.transform.Find("Panel/Slider/pTxt").DOScale(2f, 0.2f);
        this._tween2 = base.transform.Find("Panel/Slider/pTxt").DOScale(1f, 0.35f).SetDelay(0.22f);
    }

    public void onClickTuto()
    {
        Alert.create(LM.getText("skillTuto" + this.getDex()), null, null, false);
        SoundManager.playSound(SoundManager.instance.slide, 0f, 1f, 1f);
    }

    private DG.Tweening.Tweener _tween1;

    private DG.Tweening.Tweener _tween2;
}
