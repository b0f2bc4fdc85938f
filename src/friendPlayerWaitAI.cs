/*
 * Freezes a teammate's rigidbody and animation until the game session reports a shot, then
 * restores its saved velocity, unpauses it and hands control to another AI chosen by the current
 * level's data. If the player has not shot yet, the second teammate plays a short ask-for-ball
 * animation when facing the ball.
 */
using UnityEngine;

public class FriendPlayerWaitAI : BaseAI {
	protected Vector3 lastVel;
	public Vector3 runPos = Vector3.down;
	protected bool canUpdate = true;

	protected override void Awake() {
		base.Awake ();
		// Saved before Update zeroes velocity, so it can be restored when the shot happens.
		lastVel = GetComponent<Rigidbody>().velocity;
	}

	void Start() {
		if (GameSession.instance.isPlayerNotShooted) {
			if (GameSession.instance.teamMates.IndexOf(gameObject) == 1) {
				// A dot product above 0.85 means the ball lies within about 32 degrees of the
				// facing direction.
				if (Vector3.Dot((transform.rotation * Vector3.forward).normalized, (_ball.transform.position - transform.position).normalized) > 0.85f) {
					Invoke ("askBall", 0.08f);
				}
			}
		}
	}

	void askBall() {
		_ani.playAni ("askBall", false, ()=>{
			_ani.playAni("stand1", false, null);
		});
	}

	void Update() {
		if (!canUpdate) {
			return;
		}
		if (GameSession.instance.shooted) {
			GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<APlayer>().disableAni = false;
			_ani.paused = false;
			GetComponent<Rigidbody>().velocity = lastVel;
			resetAI ();
		} else {
			GetComponent<Rigidbody>().isKinematic = true;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<APlayer>().disableAni = true;
			_ani.paused = true;
		}
	}

	protected virtual void resetAI() {
		// Stops Update from running again after this handoff.
		canUpdate = false;
		LevelData data = LevelManager.instance.getDataByLevel (GameSession.level);
		// Pass levels switch to GetPassBallAI; others switch to FriendPlayerAI.
		if (data.isPass) {
			setAI<GetPassBallAI> ();
		} else {
			setAI<FriendPlayerAI>();
		}
	}
}
