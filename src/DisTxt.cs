/*
 * Shows the distance from ball to goal in meters until power and direction are chosen; it stays
 * hidden in replays and on pass-or-dribble levels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DisTxt : MonoBehaviour {

	public GameObject ball;
	public GameObject door;

	void Start() {
		if (GameSession.isReplay || LevelManager.instance.getDataByLevel(GameSession.level).isPassOrDribble) {
			gameObject.SetActive(false);
			return;
		}
		transform.GetComponentInChildren<Text>().text = string.Empty;
		StartCoroutine(showDis());
	}

	IEnumerator showDis() {
		// Waits to the end of the first frame before reading the positions.
		yield return new WaitForEndOfFrame();
		int dis = Mathf.RoundToInt(door.transform.position.z - ball.transform.position.z);
		// Only rounded distances of 17 or more are shown; shorter ones leave the text empty.
		if (dis > 16.5f) {
			transform.GetComponentInChildren<Text>().text = dis + "m";
		}
	}

	void Update() {
		if (GameSession.instance.powerAndDirSelected) {
			gameObject.SetActive(false);
		}
	}
}
