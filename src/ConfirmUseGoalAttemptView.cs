/*
 * Confirmation dialog for using a goal attempt, which pauses the match simulation for as long as
 * it exists. Start shows how many attempts remain. onConfirm runs the callback and closes, while
 * onClose only closes. However the object is destroyed, OnDestroy unpauses the match.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ConfirmUseGoalAttemptView : MonoBehaviour
{
	public Action callBack;

    int usedNum;

	public GameObject descPart;

    public Text numText;

	static public ConfirmUseGoalAttemptView create(Action callBack, int usedNum)
	{
		GameObject view = Resources.Load<GameObject>("ui/league/ConfirmUseGoalAttemptView");
		GameObject viewPanel = (GameObject)Instantiate(view);
		ConfirmUseGoalAttemptView cmp = viewPanel.GetComponent<ConfirmUseGoalAttemptView>() as ConfirmUseGoalAttemptView;

		cmp.callBack = callBack;
		cmp.usedNum = usedNum;

		return cmp;
	}

	void Awake(){
        MatchSimulator.instance.paused = true;
	}

    void Start()
    {
        LeagueStatusVO leagueStatus = CookieForLeague.getLeagueData(CookieForLeague.current_league_name);
        int curNum = leagueStatus.goalAttempt;

        // The remaining count is clamped at zero, so 2 stored attempts with usedNum 3 shows "x 0".
        curNum -= usedNum;
        if (curNum < 0)
        {
            curNum = 0;
        }
        numText.text = "x " + curNum;

        descPart.SetActive(false);

    }
	
	public void onConfirm()
	{
        if (callBack != null)
        {
            callBack();
            // Cleared so that a second press before the deferred Destroy takes effect cannot run
            // the callback twice.
            callBack = null;
        }
		realClose();
	}
	
	public void onClose()
	{
		SoundManager.playSound(SoundManager.instance.btnClickSound, 0f, 1f, 1f);
		realClose();
	}
	
    void realClose()
    {
		Destroy(gameObject);
    }

    void OnDestroy()
    {
		MatchSimulator.instance.paused = false;
        
        callBack = null;

    }

    public void onSwitchDesc()
    {
        descPart.SetActive(descPart.activeSelf ? false : true);
    }
}
