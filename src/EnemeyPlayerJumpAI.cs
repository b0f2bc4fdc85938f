/*
 * Makes an enemy player jump to meet the ball and handles the ball touching it. Start subscribes
 * to all of the player's ball triggers and jumps at once. The upward speed is aimed at the height
 * the ball is predicted to have when it reaches the player horizontally. Update freezes the body
 * and animation while the session has not shot, restores them afterwards, and hands over to
 * EnemeyPlayerJumpedAI on landing.
 */
using UnityEngine;
using System;


class EnemeyPlayerJumpAI : BaseAI
{
    float maxSpd = 5f;
    float _playerTall;
    Ball ballCom;

    Rigidbody _rig;
    Rigidbody _ballRig;
    Vector3 _lastVel = Vector3.zero;
    float _time;
    bool _isPaused;

    public float fromTime;

    float jumpVel;

    bool _hitTrigger;

    public bool needRotate = true;
    void Start()
    {
        _playerTall = GetComponent<Collider>().bounds.size.y;
        _rig = GetComponent<Rigidbody>();
		ballCom = _ball.GetComponent<Ball> ();
        _ballRig = _ball.GetComponent<Rigidbody>();

		var triggers = GetComponent<BasePlayer> ().triggers;
        for (int i = 0; i < triggers.Length; i++)
        {
			triggers [i].onHitBallHandler.Add (onHitBallTrigger);
        }

		jump ();
    }

	private void jump()
	{
		var ballVel = _ball.GetComponent<Rigidbody> ().velocity;

		var horizontalBallVel = ballVel;
		horizontalBallVel.y = 0f;

		var horDisVec = transform.position - _ball.transform.position;
		horDisVec.y = 0f;
		var horDis = horDisVec.magnitude;
		var horDisVecDir = horDisVec;
		horDisVecDir.y = 0f;
		horDisVecDir = horDisVecDir.normalized;

		var ballHorVel = Vector3.Project (ballVel, horDisVecDir);
		// This is the time the ball needs to cover the horizontal gap at its speed along the
		// player-ball line. A zero speed gives infinity or NaN here, and getJumpSpd turns that
		// into its 2.3 floor.
		float t = horDis / ballHorVel.magnitude;

		float h = getBallEstimateYPoint (t);

		var jumpSpdVec = Vector3.zero;
		jumpSpdVec.y = getJumpSpd (t, h - _playerTall);
		_rig.velocity = jumpSpdVec;

		jumpVel = jumpSpdVec.y;

		if (needRotate) {
			transform.rotation = Quaternion.LookRotation (-horDisVecDir);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (!GameSession.instance.shooted) {
			if (!_isPaused) {
				// The velocity is stored only on the first paused frame, so the resume below
				// restores the motion from before the pause.
				_lastVel = GetComponent<Rigidbody> ().velocity;
				GetComponent<Rigidbody> ().isKinematic = true;
				GetComponent<Rigidbody> ().velocity = Vector3.zero;
				_ani.paused = true;
			}

			_isPaused = true;
		} else {
			if (_isPaused) {
				GetComponent<Rigidbody> ().isKinematic = false;
				GetComponent<Rigidbody> ().velocity = _lastVel;
				_ani.paused = false;
			}
			_isPaused = false;
		}

		if (GetComponent<APlayer>().ground) {
            // Requiring a non-rising body stops the start of the jump from counting as a landing
            // while ground contact is still reported.
            if (GetComponent<Rigidbody>().velocity.y <= 0)
            {
				EnemeyPlayerJumpedAI ai = setAI<EnemeyPlayerJumpedAI>();
                ai.jumpSpd = jumpVel;
            }
        }
	}

	float getJumpSpd(float t, float dis)
	{
		float g = -14f;

		// Solves dis = v t + 0.5 g t² for v, doubles it and keeps it within [2.3, 5]. For example,
		// t = 0.2 and dis = -1 give -3.6, doubled to -7.2 and raised to 2.3, while t = 0.5 and dis
		// = 1 give 11, cut to 5.
		float spd = (dis - 0.5f * g * t * t) / t;
		spd *= 2;
		if (spd > maxSpd * 1)
		{
			spd = maxSpd * 1;
		}
		if (float.IsNaN (spd) || spd < 2.3f)
		{
			spd = 2.3f;
		}
		return spd;
	}

	float getBallEstimateYPoint(float t)
	{
		var vel = _ball.GetComponent<Rigidbody> ().velocity;
		float g = ballCom.realGravity * -1;
		// Ballistic height change under the ball's own gravity: y = 1, vy = 2, realGravity = 10
		// and t = 0.5 give 1 + 1 - 1.25 = 0.75.
		float dis = vel.y * t + 0.5f * g * t * t;
		return _ball.transform.position.y + dis;
	}
		


	void onHitBallTrigger(BallTrigger p, TouchPoint touchPoint)
	{
        if (GameSession.instance.isLose)
        {
            return;
        }
        if (GameSession.instance.isWin)
        {
            return;
        }
        if (!GameSession.instance.shooted)
        {
            return;
        }
		if (_hitTrigger) {
			return;
		}

        GameSession.instance.hitPlayer = true;
        GameSession.instance.lastHitBallPlayer = gameObject;

		var ball = _ballRig.velocity;
		ball.y = 0;
		var ballHorMag = ball.magnitude;

		// The random threshold lies between 8 and 24. A ball slower than 5 is always below it, so
		// the speed-up branch below only runs within 0.5 s of fromTime.
		var spd = 8f * UnityEngine.Random.Range (1f, 3f);
		Debug.LogWarning (ballHorMag + "   " + spd);

		if (ballHorMag < spd&& touchPoint == TouchPoint.LOW && Time.time - fromTime > 0.5f)
		{
			KickBallOutAI ai = setAI<KickBallOutAI>();
			ai.touchPoint = touchPoint;
			_hitTrigger = true;
		}
		else if(touchPoint == TouchPoint.LOW)
		{
			var bspd = _ballRig.velocity;
			bspd.y = 0;
			if (bspd.sqrMagnitude < 25) {
				bspd = bspd.normalized * UnityEngine.Random.Range (6f, 10f);
				bspd.y = _ballRig.velocity.y;
				_ballRig.velocity = bspd;
			}
		}
	}

    private void OnDestroy()
    {
		var triggers = GetComponent<BasePlayer>().triggers;
        for (int i = 0; i < triggers.Length; i++)
        {
			triggers[i].onHitBallHandler.Remove(onHitBallTrigger);
        }
    }
}
