/*
 * Shows the bull's-eye target only in academy play. It is hidden in replays, when the bezier path
 * is shown and in other modes. Otherwise only child 1 of children 1 to 6 is shown, scaled by level
 * and placed at random.
 */
using UnityEngine;

public class BullEyes : MonoBehaviour {
	void Start () 
    {
        if (GameSession.mode == GameMode.REPLAY || GameSession.isReplay) {
            gameObject.SetActive(false);
            return;
        }

        if(GameSession.mode == GameMode.ACADEMY) {
			setBullEyeForAcademy();
		}
		else {
			gameObject.SetActive(false);
		}
	}

	void setBullEyeForAcademy() {

        if (GameSession.showBezier) {
            gameObject.SetActive(false);
            return;
        }

		float scale = 2f;
		GameObject selectBullEye = null;

        for (int term = 1; term <= 6; term++) {
            if (term == 1) {
                transform.Find(term.ToString()).gameObject.SetActive(true);
                selectBullEye = transform.Find(term.ToString()).gameObject;
            } else {
                transform.Find(term.ToString()).gameObject.SetActive(false);
            }
        }

		if(GameSession.level > 15) {
			// Above level 15 the scale shrinks from 2 toward 0.75 over 50 levels: level 40 gives t
			// = 0.5 and scale 1.375. Mathf.Lerp clamps t, so levels past 65 stay at 0.75.
			scale = Mathf.Lerp(2f, 0.75f, (GameSession.level - 15)/50f);
		}

		Debug.Log("bulleye scale " + scale + " -- " + GameSession.level);
		selectBullEye.transform.localScale = Vector3.one * scale;

		if(GameSession.mode == GameMode.ACADEMY && selectBullEye != null)
            new BullEyePlace().setRandomPos(selectBullEye);
	}
}
