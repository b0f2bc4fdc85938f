/*
 * Hides a cheer overlay and, outside academy mode, polls each frame until the session reports a
 * win. It then plays the cheer animation from its start and shows the overlay a frame later. Half
 * a second after that, it shakes for 3.8 seconds.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CheerWhenGoal : MonoBehaviour {
	void Awake () {
        GetComponent<CanvasGroup>().alpha = 0;
    }
	void Start () {
	    if(GameSession.mode == GameMode.ACADEMY) {
            enabled = false;
            return;
        }

        StartCoroutine(check());
	}

    IEnumerator check() {
        while(true) {
            if (GameSession.instance.isWin) {
                GetComponent<Animator>().Play("cheer", -1, 0);
                yield return null;
                GetComponent<CanvasGroup>().alpha = 1;
                yield return new WaitForSeconds(0.5f);
                shake();

                yield break;
            }
            yield return null;
        }
    }

    void shake() {
        transform.DOShakePosition(3.8f, 10f, 20, 90f, false);
    }

}
