/*
 * Makes an enemy watch before acting. Start lowers the inherited reaction-time multiplier to 0.35,
 * shows alert when the player's z exceeds the ball's, and snaps the yaw toward a target every
 * frame. The target is the first teammate once the session has shot and the ball before that.
 * resetAI shows alert with animation driving off and, after a random 0.2 to 0.4 s, runs
 * EnemeyPlayerWaitAI's reset, so EnemeyPlayerAI starts with reactTime × 0.35.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

internal class EnmeyPlayerWatchBallAI : EnemeyPlayerWaitAI
{
    // Use this for initialization
    void Start () 
	{
		delayMultipiler = 0.35f;
		if (transform.position.z > _ball.transform.position.z) {
			GetComponent<BasePlayer>().alert();
		}

		towardPos (targetPos, true);
		StartCoroutine (watchBall ());
	}

	protected override void resetAI()
	{
		canUpdate = false;
		GetComponent<Rigidbody> ().isKinematic = false;

		GetComponent<APlayer> ().disableAni = true;
		GetComponent<BasePlayer> ().alert ();

		Invoke ("realReset", UnityEngine.Random.Range (0.2f, 0.4f));
	}
	void realReset()
	{
		GetComponent<APlayer> ().disableAni = false;
		base.resetAI ();
	}

	IEnumerator watchBall()
	{
		while(true){
			yield return null;
			towardPos (targetPos, true);
		}
	}

	Vector3 targetPos
	{
		get{
			if (GameSession.instance.teamMates.Count > 0 &&  GameSession.instance.shooted) {
				return GameSession.instance.teamMates [0].transform.position;
			}
			return _ball.transform.position;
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
					// Without rightNow the turn is limited to 5° per call.
					transform.localRotation = Quaternion.RotateTowards (transform.localRotation, Quaternion.Euler (radi), 5f);
				} else {
					transform.localRotation = Quaternion.Euler (radi);
				}
			}
		}
	}

}
