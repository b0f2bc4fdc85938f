/*
 * Animates an experience bar filling by a gained amount, counting a level-up each time it reaches
 * 100. setValue starts a chain: tweenSlider moves _currentValue at most to the top of the bar.
 * onTweenComplete then records any level-up and, after a pause, empties the bar and continues with
 * what remains. onComplete shows the skill points and calls the callback, and Update copies
 * _currentValue into the slider each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public partial class ExpPanel : MonoBehaviour {
    private int maxValue = 100;
    private Vector3 orgPos;
    private CanvasGroup levelUpCanvasGroup;

    private Slider slider;

    private Action onDone;

    void Awake()
    {
        slider = GetComponentInChildren<Slider>();
        slider.minValue = 0;
        slider.maxValue = maxValue;

        levelUpCanvasGroup = transform.Find("levelUp").GetComponent<CanvasGroup>();
        levelUpCanvasGroup.alpha = 0;
        orgPos = levelUpCanvasGroup.transform.localPosition;
    }

    private int _leftValue;
    private float _currentValue;

    /// <summary>
    /// Counts level-ups on this panel; setValue does not reset it.
    /// </summary>
    private int skillPoint;
    public void setValue(int startValue, int addedValue, Action callBack = null)
    {
        onDone = callBack;
        _currentValue = startValue;
        _leftValue = addedValue;
        if (_leftValue > 0)
        {
            tweenSlider();
        }
        else {
            // With nothing to add the bar stays put and completion runs at once.
            onComplete();
        }
    }

    private void onComplete() {
        if (skillPoint > 0)
        {
            transform.Find("resTxt").GetComponent<Text>().text = LM.getText("skillAdd_",skillPoint);
        }
        if (onDone != null)
        {
            DelayCall.call(p => {
                onDone.Invoke();
            }, 0.5f);
        }
    }

    private void tweenSlider()
    {
        int value = _leftValue;
        if (_currentValue + value > maxValue)
        {
            // Example: starting at 80 and adding 150 tweens 20 to full, then 100 to full, then 30,
            // giving two level-ups and an end value of 30.
            value = maxValue - (int)_currentValue;
        }
        _leftValue -= value;
        int targetValue = (int)_currentValue + value;
        // Duration is a fortieth of a second per point, kept within 0.5 to 1 s: 20 points take 0.5
        // s and 30 take 0.75 s.
        float tws = Mathf.Clamp( value / 40f, 0.5f, 1f);
        DOTween.To(() => _currentValue, p => _currentValue = p, targetValue, tws).OnComplete(onTweenComplete);
        SoundManager.playSound(SoundManager.instance.loading);
    }

    private void onTweenComplete() {
        
        if (_currentValue >= maxValue)
        {
            onLevelUp();
        }
        if (_leftValue > 0)
        {
            DelayCall.call(p => {
                _currentValue = 0;
                tweenSlider();
            }, 1.25f);
        }
        else
        {
            onComplete();
        }
    }
    private void OnDestroy()
    {
        onDone = null;
    }

    void Update()
    {
        slider.value = _currentValue;
    }

    /// <summary>
    /// Each level gained is one skill point to spend (StatisticsUtil.enableSkills). The "levelUp"
    /// label rises from its place and fades out within the 1.25 s pause before the bar refills.
    /// </summary>
    private void onLevelUp()
    {
        skillPoint++;
        levelUpCanvasGroup.transform.localPosition = orgPos;
        levelUpCanvasGroup.alpha = 1;
        levelUpCanvasGroup.transform.DOLocalMove(orgPos + Vector3.up * 40, 1f);
        levelUpCanvasGroup.DOFade(0, 0.3f).SetDelay(0.9f);
    }
}
