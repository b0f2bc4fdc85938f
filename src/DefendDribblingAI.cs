/*
 * Stages a defender for a dribble. Start moves it away from where it was placed and turns it to
 * face the ball, and active() brings it back with a linear tween. On arrival it hands over to a
 * sliding tackle or to the end AI, as useSlideTacke chooses.
 */
using UnityEngine;
using DG.Tweening;

public class DefendDribblingAI : BaseAI {

	public bool useSlideTacke;


	Vector3 orgPos;
	bool _actived;
	bool _arrived;
	public Vector3 dir;
	public float time = 1;
	float speed = 4;

	void Start() {
		orgPos = transform.position;

		// For example, speed 4, time 1 and a unit dir put the player 4 units from orgPos.
		transform.position = orgPos + speed * time * dir.normalized;
		transform.rotation = Quaternion.LookRotation(_ball.transform.position - transform.position);
	}

	void LateUpdate() {
		if(GameSession.instance.dribblingPaused) {
			_ani.paused = true;
			return;
		}
		else {
			_ani.paused = false;
		}
		if(!_actived && _ball != null) {
			Vector3 dir = _ball.transform.position - transform.position;
			dir.y = 0;
			transform.rotation = Quaternion.LookRotation(dir);
		}
		if(_arrived) {
			if(useSlideTacke) {
				setAI<SlideTacleAIForDribbling>();
			}
			else {
				setAI<DefendDribblingEndAI>();
			}
		}
	}
	public void active(float t) {

		transform.DOMove(orgPos, t).SetEase(Ease.Linear).OnComplete(() => {
			_arrived = true;
		});
		// disableAni is set before run() so that BasePlayer's LateUpdate does not swap the run
		// clip for stand during the tween.
		GetComponent<BasePlayer>().disableAni = true;
		GetComponent<BasePlayer>().run();
		Vector3 dir = orgPos - transform.position;
		dir.y = 0;
		transform.rotation = Quaternion.LookRotation(dir);
		_actived = true;
	}

	void py() {
		_arrived = true;
	}


}
