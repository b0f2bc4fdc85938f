/*
 * Shows a tap hint next to the ball on levels whose tutorial id is 1 to 3, and removes it at the
 * first mouse press.
 */
using UnityEngine;

public class ClickBallTuto : MonoBehaviour {

	public GameObject ball;


	void Start() {
		int tutoID = LevelManager.instance.getDataByLevel(GameSession.level).tuto;

		// Tutorial ids 0 and 4 or above get no hint.
		if (tutoID == 0 || tutoID >= 4) {
			Destroy(gameObject);
		} else {
			// The sprite stays hidden for 0.2 seconds and then appears at the ball position plus
			// getOffset.
			Invoke("startTuto", 0.2f);
			transform.Find("sprite").gameObject.SetActive(false);
		}

	}

	void startTuto() {
		transform.Find("sprite").gameObject.SetActive(true);
		transform.Find("sprite").gameObject.transform.position = ball.transform.position + getOffset();
	}

	void Update() {
		// A press before the 0.2 seconds are up destroys the object, so startTuto never runs.
		if (Input.GetMouseButtonDown(0)) {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Gives each tutorial id its own offset; id 1 and unknown ids use none.
	/// </summary>
	Vector3 getOffset() {
		int tutoID = LevelManager.instance.getDataByLevel(GameSession.level).tuto;
		if (tutoID == 1) {
			return new Vector3(0, 0, 0);
		} else if (tutoID == 2) {
			return new Vector3(1.2f, -0.2f, 0);
		} else if (tutoID == 3) {
			return new Vector3(0, -0.55f, 0);
		}
		return Vector3.zero;
	}
}
