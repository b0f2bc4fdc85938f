/*
 * Keeps an enemy waiting while it checks, every 0.03 s after a 0.06 s delay, which enemy is
 * nearest the ball. If that enemy is this one, on the ground and within 10 units, and the first
 * ball is ready, it shows alert and faces the ball at once. resetAI stops the checks and either
 * hands over to EnemeyPlayerAI directly or, when alert, turns toward the ball each frame and hands
 * over after 0.3 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemeyPlayerWaitAI_2 : FriendPlayerWaitAI
{
	bool _isAlert = false;

	protected override void resetAI()
	{
		CancelInvoke ("makeNearestPlayAlert");
		if (!_isAlert) {
			setAI<EnemeyPlayerAI> ();
		} else {
			GetComponent<BasePlayer> ().alert ();
			GetComponent<BasePlayer> ().disableAni = true;
			Invoke ("reactFromAert", 0.3f);
			StartCoroutine (towardsBall ());
		}
	}

	IEnumerator towardsBall()
	{
		while (true) {
			towardPos (_ball.transform.position);
			yield return null;
		}
	}

	void reactFromAert()
	{
		GetComponent<BasePlayer> ().disableAni = false;
		setAI<EnemeyPlayerAI> ();
	}

	void Start()
	{
		InvokeRepeating ("makeNearestPlayAlert", 0.06f, 0.03f);
	}

	void makeNearestPlayAlert()
	{
		var list = GameSession.instance.enemeys;
		var minDis = float.MaxValue;

		GameObject ret = null;
		for (int i = 0; i < list.Count; i++) {
			// The strict comparison keeps the earlier enemy on ties. An empty list leaves ret
			// null, so nobody is alerted.
			if (Vector3.Distance (_ball.transform.position,list [i].transform.position) < minDis) {
				minDis = Vector3.Distance (_ball.transform.position, list [i].transform.position);
				ret = list [i];
			}
		}

		if (ret == gameObject && GetComponent<BasePlayer> ().ground && GameSession.instance.isFirstBallReady && minDis < 10f) {
			ret.GetComponent<BasePlayer> ().alert ();
			towardPos (_ball.transform.position, true);
		}
	}

	void towardPos(Vector3 target, bool rightNow = false)
	{
		if (GetComponent<APlayer>().ground) {
			var dis = target - transform.position;
			dis *= -1;
			dis.y = 0;
			if (dis.magnitude != 0) {
				var radi = Quaternion.LookRotation (-dis).eulerAngles;
				radi.x = 0;
				radi.z = 0;
				if (!rightNow) {
					transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.Euler (radi), Time.deltaTime * 30f);
				} else {
					transform.localRotation = Quaternion.Euler (radi);
				}
			}
		}
	}
}
