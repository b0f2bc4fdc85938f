/*
 * Builds the reward panel shown after the player's own match. The static create loads and
 * instantiates the prefab and hands it the match result, and Start then fills each reward row with
 * a counting tween and a staggered pop-in. Each visible row takes the next renderIndex slot, so
 * the totals count up only after the last row has appeared. Start also adds up the coin and
 * experience totals, which watchAD can double through a rewarded ad and onOk credits, saves and
 * reports before moving on to the next results view.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using DG.Tweening;

public partial class MyMatchResultView : MonoBehaviour
{
    /// <summary>
    /// Duration in seconds of every number-counting tween.
    /// </summary>
    private float time = 1f;

    /// <summary>
    /// Assigned by create before Start runs, and read throughout Start, so the view only works when
    /// made through create.
    /// </summary>
    private MatchResult result;
    private Button adBtn;
    private Button closeBtn;

    /// <summary>
    /// Count of rows that have started their pop-in; each one adds 0.3 s to the next row's delay
    /// and to the totals' delay.
    /// </summary>
    private int renderIndex;
    /// <summary>
    /// Coins credited by onOk: Start sums it and onAdComplete doubles it.
    /// </summary>
    private int _totalCoin;
    private int _totalExp;
    /// <summary>
    /// Boost experience shown in its own box and credited together with _totalExp in onOk.
    /// </summary>
    private int _extraExp;
    private float maxDelay;
    /// <summary>
    /// Set only after the ad reward arrives, so a second watchAD does nothing.
    /// </summary>
    private bool _adShown;
    /// <summary>
    /// Lets onAdComplete ignore a reward callback that arrives after this view has been destroyed.
    /// </summary>
    private bool _destroyed;

    public static MyMatchResultView instance;

    /// <summary>
    /// Start does not run inside Instantiate, so setting result right after it is early enough.
    /// </summary>
    public static MyMatchResultView create(MatchResult result)
    {
        GameObject prefab = Resources.Load<GameObject>("ui/league/MyMatchResultView");
        GameObject obj = UnityEngine.Object.Instantiate(prefab);
        MyMatchResultView view = obj.GetComponent<MyMatchResultView>();
        view.result =result;
        return view;
    }

    private void Start()
    {
        LeagueStatusVO data = CookieForLeague.currentLeagueData;
        // The order of these set calls is the order the rows pop in. Goal coins are goalAward ×
        // goals, and zero goals hide the row without using a delay slot.
        setGoal(data.myContract.goalAward * result.playerGoals, getExpByGoal(result.playerGoals));
        setAssit(data.myContract.assitAward * result.assist, getExpByAssit(result.assist));
        setSalary(data.myContract.salary);
        if (result.isWin(data.myTeam) && ShoesBuff.addCoinWhenWin)
        {
            setWin(10);
            // The win row displays 10, but the coins added are half the salary using integer
            // division: salary 25 adds 12.
            _totalCoin += Mathf.CeilToInt(data.myContract.salary/2);
        }
        else
        {
            setWin(0);
        }
        setMatchExp(getExpByMatch());
        setPass(getExpByPass(result.passSucess));
        setDribble(getExpByDribble(result.dribbleSucess));
        setMan(result.isManOfMatch);

        // Adds salary plus goal and assist awards to any win bonus already added. For example,
        // salary 100, goalAward 50 with 2 goals, no assists and a buffed win gives 50 + 100 + 100
        // = 250.
        _totalCoin += data.myContract.salary + (data.myContract.goalAward * result.playerGoals) + (data.myContract.assitAward * result.assist);
        // Repeats the per-row experience sums; the man-of-the-match part is added below only when
        // earned.
        _totalExp = getExpByMatch() + getExpByPass(result.passSucess) + getExpByDribble(result.dribbleSucess)+ getExpByGoal(result.playerGoals) + getExpByAssit(result.assist);
        if (result.isManOfMatch)
        {
            _totalExp += getExpByMan();
        }
        // For example, a total of 45 with a boost ratio of 0.2 gives 9 extra experience.
        _extraExp = Mathf.RoundToInt(_totalExp * LeagueSession.instance.expBoostRatio);
        // The totals are set after every row so that renderIndex already holds the final row count
        // for their delay.
        setTotalExp(_totalExp, _extraExp);
        setTotalCoins(_totalCoin, true);

        closeBtn = this.transform.Find("Panel/bottom/closeBtn").GetComponent<Button>();
        // Both buttons stay unusable until showBtns releases them one second later.
        closeBtn.interactable = false;

        adBtn = this.transform.Find("Panel/total/coin/adBtn").GetComponent<Button>();
        adBtn.gameObject.SetActive(false);
        StartCoroutine(showBtns());
    }

    IEnumerator showBtns()
    {
        yield return new WaitForSeconds(1);
        closeBtn.interactable = true;
        adBtn.gameObject.SetActive(true);
    }

    private void setSalary(int coin)
    {
        float delay = 0;
        Text txt = transform.Find("Panel/content/salary/coin/Text").GetComponent<Text>();
        int val = 0;
        // The tween counts from whatever number the label already shows; text that does not parse
        // starts from 0.
        int.TryParse(txt.text, out val);
        DOTween.To(() => val, (int p) =>
        {
            val = p;
            txt.text = val.ToString();
        }, coin, time).SetDelay(delay);
        playRenderEffect(transform.Find("Panel/content/salary"));

    }

    private void setWin(int coin)
    {
        float delay = 0;
        Text txt = transform.Find("Panel/content/win/coin/Text").GetComponent<Text>();
        int val = 0;
        int.TryParse(txt.text, out val);
        DOTween.To(() => val, (int p) =>
        {
            val = p;
            txt.text = val.ToString();
        }, coin, time).SetDelay(delay);
        // A zero bonus hides the row instead of animating it, so it takes no delay slot.
        if (coin > 0)
        {
            playRenderEffect(transform.Find("Panel/content/win"));
        }
        else
        {
            transform.Find("Panel/content/win").gameObject.SetActive(false);
        }
    }

    private void setMatchExp(int exp)
    {
        float delay = 0;
        Text txt2 = transform.Find("Panel/content/match/exp/Text").GetComponent<Text>();
        int val2 = 0;
        int.TryParse(txt2.text, out val2);
        DOTween.To(() => val2, (int p) =>
        {
            val2 = p;
            txt2.text = val2.ToString();
        }, exp, time).SetDelay(delay);

        playRenderEffect(transform.Find("Panel/content/match"));

    }

    private void setGoal(int coin, int exp)
    {
        float delay = 0;
        Text txt = transform.Find("Panel/content/goal/coin/Text").GetComponent<Text>();
        int val = 0;
        int.TryParse(txt.text, out val);

        DOTween.To(() => val, (int p) =>
        {
            val = p;
            txt.text = val.ToString();
        }, coin, time).SetDelay(delay);

        Text txt2 = transform.Find("Panel/content/goal/exp/Text").GetComponent<Text>();
        int val2 = 0;
        int.TryParse(txt2.text, out val2);

        DOTween.To(() => val2, (int p) =>
         {
             val2 = p;
             txt2.text = val2.ToString();
         }, exp, time).SetDelay(delay);

        transform.Find("Panel/content/goal/descTxt").GetComponent<Text>().text = LM.getText("goal") + " x " + result.playerGoals.ToString();
        // Hiding depends on the coin amount, so a zero goalAward hides the row even when the goal
        // experience is above zero.
        if (coin == 0)
        {
            transform.Find("Panel/content/goal").gameObject.SetActive(false);
        }
        else
        {
            playRenderEffect(transform.Find("Panel/content/goal"));
        }
    }

    private void setAssit(int coin, int exp)
    {
        float delay = 0;
        Text txt = transform.Find("Panel/content/assist/coin/Text").GetComponent<Text>();
        int val = 0;
        int.TryParse(txt.text, out val);

        DOTween.To(() => val, (int p) =>
        {
            val = p;
            txt.text = val.ToString();
        }, coin, time).SetDelay(delay);

        Text txt2 = transform.Find("Panel/content/assist/exp/Text").GetComponent<Text>();
        int val2 = 0;
        int.TryParse(txt2.text, out val2);

        DOTween.To(() => val2, (int p) =>
        {
            val2 = p;
            txt2.text = val2.ToString();
        }, exp, time).SetDelay(delay);

        transform.Find("Panel/content/assist/descTxt").GetComponent<Text>().text = LM.getText("assist") + " x " + result.assist.ToString();

        // Like the goal row, a zero coin amount hides the assist row whatever its experience is.
        if (coin == 0)
        {
            transform.Find("Panel/content/assist").gameObject.SetActive(false);
        }
        else
        {
            playRenderEffect(transform.Find("Panel/content/assist"));
        }
    }

    private void setDribble(int exp)
    {
        float delay = 0;

        Text txt2 = transform.Find("Panel/content/dribble/exp/Text").GetComponent<Text>();
        int val2 = 0;
        int.TryParse(txt2.text, out val2);

        DOTween.To(() => val2, (int p) =>
        {
            val2 = p;
            txt2.text = val2.ToString();
        }, exp, time).SetDelay(delay);

        transform.Find("Panel/content/dribble/descTxt").GetComponent<Text>().text = LM.getText("dribble") + " x " + result.dribbleSucess.ToString();

        // The row is hidden when the experience is zero, which happens with no successful
        // dribbles.
        if (exp == 0)
        {
            transform.Find("Panel/content/dribble").gameObject.SetActive(false);
        }
        else
        {
            playRenderEffect(transform.Find("Panel/content/dribble"));
        }
    }

    private void setPass(int exp)
    {
        float delay = 0;
        Text txt2 = transform.Find("Panel/content/pass/exp/Text").GetComponent<Text>();
        int val2 = 0;
        int.TryParse(txt2.text, out val2);
        DOTween.To(() => val2, (int p) =>
        {
            val2 = p;
            txt2.text = val2.ToString();
        }, exp, time).SetDelay(delay);

        transform.Find("Panel/content/pass/descTxt").GetComponent<Text>().text = LM.getText("pass") + " x " + result.passSucess.ToString();
        
        // The row is hidden when there are no successful passes.
        if (exp == 0)
        {
            transform.Find("Panel/content/pass").gameObject.SetActive(false);
        }
        else
        {
            playRenderEffect(transform.Find("Panel/content/pass"));
        }
    }

    private void setTotalCoins(int coin, bool needDelay = true)
    {
        // From Start, with 6 visible rows this is 6 × 0.3 + 1 = 2.8 s. The refresh after the ad
        // passes false, so it counts at once.
        float delay = needDelay ? renderIndex * 0.3f + 1 : 0;
        Text txt2 = transform.Find("Panel/total/coin/Text"+ "").GetComponent<Text>();
        int val2 = 0;
        int.TryParse(txt2.text, out val2);

        Tweener T = DOTween.To(() => val2, (int p) =>
        {
            val2 = p;
            txt2.text = val2.ToString();
        }, coin, time).SetDelay(delay);

        int k = 0;
        // During the first 40% of the count, every fourth update plays a sound whose pitch rises
        // slightly with k.
        T.OnUpdate(() =>
        {
            if (T != null && T.ElapsedPercentage() < 0.4f )
            {
                if (k++ % 4 == 0)
                {
                    SoundManager.playSound(SoundManager.instance.woong, 0f, 0.8f, 1 + 0.0001f * k);
                }
            }
        });

        // An immediate refresh also gets one full-volume sound right at the start.
        if (delay == 0)
        {
            SoundManager.playSound(SoundManager.instance.woong, 0f, 1f, 1f);
        }
    }

    private void setTotalExp(int exp, int exp2)
    {
        float delay = 0;

        Text txt2 = transform.Find("Panel/total/expBar/Text").GetComponent<Text>();
        int val2 = 0;
        int.TryParse(txt2.text, out val2);
        // Both experience labels wait renderIndex × 0.3 + 1 s, which matches the coin total's
        // delay from Start.
        DOTween.To(() => val2, (int p) =>
        {
            val2 = p;
            txt2.text = val2.ToString();
        }, exp, time).SetDelay(renderIndex * 0.3f + 1);


        Text txt3 = transform.Find("Panel/total/expBar/extra/extraTxt").GetComponent<Text>();
        int val3 = 0;
        int.TryParse(txt3.text, out val3);
        DOTween.To(() => val3, (int p) =>
        {
            val3 = p;
            txt3.text = val3.ToString();
        }, exp2, time).SetDelay(renderIndex * 0.3f + 1);

        // Reads the field, which Start sets before this call. Without a boost, the extra box and
        // its texts are dimmed to half alpha.
        if (_extraExp <= 0)
        {
            transform.Find("Panel/total/expBar/extra").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            transform.Find("Panel/total/expBar/extra/addlabel").GetComponent<Text>().color = new Color(0, 0, 0, 0.5f);
            transform.Find("Panel/total/expBar/extra/extraTxt").GetComponent<Text>().color = new Color(0, 0, 0, 0.5f);
        }
    }

    private void setMan(bool value)
    {
        // This row appears only for the man of the match; otherwise it is hidden and takes no
        // delay slot.
        if (value)
        {
            int exp = getExpByMan();
            float delay = 0;

            Text txt2 = transform.Find("Panel/content/man/exp/Text").GetComponent<Text>();
            int val2 = 0;
            int.TryParse(txt2.text, out val2);
            DOTween.To(() => val2, (int p) =>
            {
                val2 = p;
                txt2.text = val2.ToString();
            }, exp, time).SetDelay(delay);

            playRenderEffect(transform.Find("Panel/content/man"));

        }
        else
        {
            transform.Find("Panel/content/man").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Base experience is 20 per match, 10 per goal, 5 per assist, 2 per pass or dribble and 5 for
    /// man of the match, each times getExpRatio and rounded up. For example, difficulty 2 with 3
    /// goals gives ceil(10 × 2 × 3) = 60.
    /// </summary>
    public int getExpByMatch()
    {
        return Mathf.CeilToInt(20 * getExpRatio());
    }

    public int getExpByGoal(int v)
    {
        return Mathf.CeilToInt(10 * getExpRatio() * v);
    }

    public int getExpByAssit(int v)
    {
        return Mathf.CeilToInt(5 * getExpRatio() * v);
    }

    public int getExpByPass(int v)
    {
        return Mathf.CeilToInt(2 * getExpRatio() * v);
    }

    public int getExpByDribble(int v)
    {
        return Mathf.CeilToInt(2 * getExpRatio() * v);
    }

    public int getExpByMan()
    {
        return Mathf.CeilToInt(5 * getExpRatio());
    }

    private float getExpRatio()
    {
        // Difficulty 1 or below maps to a ratio of 1, difficulty 2 to 2, and difficulty 3 or above
        // to 3.
        int difficulty = LeagueConfProxy.instance.getLeagueVOByIndex(CookieForLeague.currentLeagueData.myLeagueIndex).difficulty;
        if (difficulty <= 1)
        {
            return 1;
        }
        else if (difficulty == 2)
        {
            return 2;
        }
        else if (difficulty >= 3)
        {
            return 3; 
        }
        return 1;
    }

    public void watchAD()
    {
        if(_adShown)
        {
            return;
        }
        // With no ad ready, an alert is shown and the button stays visible for another try.
        if (!UAManager.instance.isRewardADLoaded)
        {
            Alert.create(LM.getText("noAdsForNow"), null, null, false);
            return;
        }
        SoundManager.playSound(SoundManager.instance.btnClickSound, 0f, 1f, 1f);
        UAManager.instance.showRewardAD(onAdComplete);
        // The button is hidden as soon as the ad is requested, so it cannot be shown twice.
        adBtn.gameObject.SetActive(false);
    }

    void onAdComplete()
    {
        if(_destroyed)
        {
            return;
        }
        // Doubles the whole coin total, win bonus included; the label counts from its current
        // value up to the new total.
        _totalCoin *= 2;
        setTotalCoins(_totalCoin, false);
        _adShown = true;
    }

    void OnDestry()
    {
        _destroyed = true;
    }

    public void onOk()
    {
        // While a SaveLeagueThread instance exists, nothing is credited or saved, and the press
        // can be repeated later.
        if (SaveLeagueThread.instance != null)
        {
            return;
        }
        // Coins and boosted experience are applied before saving, so the saved league includes
        // them.
        CoinUtil.changeCoin(_totalCoin, false);
        ExpUtil.addExp(_totalExp + _extraExp, false);
        CookieForLeague.saveCurrentLeague();
        // The next results view is created 0.8 s later while this panel zooms out.
        DelayCall.call((p) => {
            AllMatchResultView.create();
        } ,0.8f);
        GetComponentInChildren<UIZoomEffect>().hide(true);

        LeagueSession.instance.onExpChange();
        LeagueSession.instance.onCoinChange();
        if(result.playerGoals > 0)
        {
            AchievementUtil.increase("ACHIEVEMENT_GOALS_ID", result.playerGoals);
        }
        if (result.assist > 0)
        {
            AchievementUtil.increase("ACHIEVEMENT_ASSISTS_ID", result.assist);
        }
        // The star-man achievement needs man of the match in this game and at least 10 such awards
        // in the history built from the current league data.
        if(result.isManOfMatch && new HistoryParser(MakeHistroyVOUtil.make(CookieForLeague.currentLeagueData)).starManNum >= 10)
        {
            AchievementUtil.unlock("ACHIEVEMENT_STAR_MAN_ID");
        }
        SoundManager.playSound(SoundManager.instance.btnClickSound, 0f, 1f, 1f);
    }

    void Awake()
    {
        // The static reference always points at the most recently awakened view.
        instance = this;
    }

    void OnDestroy()
    {
        _destroyed = true;
        // Clearing the flag and the static reference stops late ad callbacks and outside callers
        // from touching this view.
        instance = null;
    }


    /// <summary>
    /// The rows pop in one after another, 0.3 s apart in the order they are set; renderIndex counts
    /// them, and the totals wait for it.
    /// </summary>
    private void playRenderEffect(Transform row)
    {
        float delay = renderIndex * 0.3f;
        renderIndex++;
        // The row starts at zero scale, so it stays invisible until its delayed tween starts; the
        // sound plays at that moment, not when the tween is queued.
        row.localScale = Vector3.zero;
        row.DOScale(1, 0.35f).SetEase(Ease.OutBack).SetDelay(delay).OnStart(() =>
        {
            SoundManager.playSound(SoundManager.instance.dong);
        });
    }
}
