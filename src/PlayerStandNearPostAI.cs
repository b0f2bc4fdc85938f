/*
 * After the shot, turns the player toward the ball each frame. It returns to EnemeyPlayerAI with
 * no reaction delay once 1.5 seconds pass or the ball comes within 6 units.
 */
using UnityEngine;

class PlayerStandNearPostAI : BaseAI
{
	private Transform _myTrams;
	private Transform _ballTrans;
	private PlayerMove _moveComp;
	private float passedTime;
	void Start ()
	{
		_myTrams = transform;
		_ballTrans = _ball.transform;
		_moveComp = GetComponent<PlayerMove> ();
	}
	// Update is called once per frame
	void Update ()
	{
		if (checkIsGamePaused ())
			return;
		// A win switches to the sad state, and a loss or a held ball to the happy one; either case
		// stops this update.
		if (checkIsGameEnd ())
			return;
		_moveComp.looAtTarget (_ballTrans.position, 4);
		if (checkNeedResetAI ()) {
			var ai = setAI<EnemeyPlayerAI> ();//重新切换
			ai.reactTime = 0;
		} else {
			passedTime += Time.deltaTime;
		}
	}

	bool checkIsGamePaused()
	{
		if (!GameSession.instance.shooted)
			return true;
		return false;
	}
	bool checkIsGameEnd()
	{
		if (GameSession.instance.isWin) {
			setAI<EnemeyPlayerSadAI>();
			return true;
		}
		if (GameSession.instance.isLose || GameSession.instance.holded) {
			setAI<EnemeyPlayerHappyAI>();
			return true;
		}
		return false;
	}
	bool checkNeedResetAI()
	{
		if (passedTime >= 1.5f || Vector3.Distance (_myTrams.position, _ballTrans.position) < 6)
			return true;
		return false;
	}
}
