/*
 * Sets up a volley. Start places the player behind the ball relative to the goal and spawns a fake
 * ball aimed at the real ball's position. Update turns the player toward the fake ball until the
 * level's ballComeTime passes, then runs onHitBall once, which hands control to ShootAI.
 */
using UnityEngine;


/// <summary>
/// 射门AI
/// </summary>
public class DirectShootAI : BaseAI
{

	float _startTime;
	float ballComeTime;

	bool _shooting;
	Vector3 playerDir = Vector3.zero;

	void Start() {
		GameSession.instance.isPlayingAni = true;
		LevelData data = LevelManager.instance.getDataByLevel(GameSession.level);
        
		Vector3 dir = _door.transform.position - _ball.transform.position;
		dir.y = 0;
		dir = dir.normalized;
		// dir points from the ball to the goal, so stepping back 0.5 along it keeps the ball
		// between the player and the goal.
		transform.position = _ball.transform.position - dir * 0.5f;

		Quaternion q = Quaternion.LookRotation(dir);

		// The random turn leans toward negative angles when the level's ballPos.x is positive, and
		// toward positive angles otherwise.
		if(data.ballPos.x > 0) {
			q = q * Quaternion.Euler(0, Random.Range(-130f, 30f), 0);
		}
		else {
			q = q * Quaternion.Euler(0, Random.Range(-30f, 130f), 0);
		}

		Vector3 fakeBallDir = q * Vector3.forward;

		GameObject obj = Resources.Load<GameObject>("prefabs/FakeMovingBall");
		GameObject o = Instantiate(obj) as GameObject;

		o.GetComponent<FakeMovingBall>().targetPos = _ball.transform.position;

		Vector3 bp = transform.position + fakeBallDir * Random.Range(8f, 10f);
		if(bp.z > GameConfig.doorPos.z - 5) {
			// 把 dir 朝向设为水平 朝向门
			fakeBallDir.z = 0;

			bp = transform.position + fakeBallDir.normalized * Random.Range(8f, 10f);
		}

		bp.y = Random.Range(1f, 3.5f);
		o.transform.position = bp;

		_startTime = Time.time;
		ballComeTime = data.ballComeTime;

		playerDir = o.transform.position - transform.position;
		playerDir.y = 0;

		// 设置当前操作状态 为按射门按钮
		GameSession.instance.isFirstBallReady = false;
		GameSession.instance.lastAction = 2;
	}

	protected void Update() {
		if(Time.time - _startTime >= ballComeTime && !_shooting) {
			onHitBall();
			_shooting = true;
		}
		else {
			torwarsBall();
		}
	}
	/// <summary>
	/// 球员动作根据去往球的方向移动
	/// </summary>
	void torwarsBall() {
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(playerDir), Time.deltaTime * 10);
	}


	// 持球球员处理 切换状态什么的
	void onHitBall() {
		GameSession.instance.lastHitBallPlayer = gameObject;
		GameSession.instance.HoldingBallTeamMate = gameObject;

		ShootAI comp = setAI<ShootAI>();
		comp.isRunning = false;
		comp.touchPoint = getTouchPoint();

		GameSession.instance.reset();
		GameSession.instance.isFirstBallReady = true;
		DelayCall.call(p => {
			SoundManager.playSound(SoundManager.instance.getBall);

			GameObject obj = Resources.Load<GameObject>("prefabs/GetBallEffect");
			GameObject o = Instantiate(obj) as GameObject;
			o.transform.position = _ball.transform.position;
			Destroy(o, 1.2f);
			GameSession.instance.getBallEffect = true;
		}, 0.03f);
	}

	TouchPoint getTouchPoint() {
		float tall = GetComponent<CapsuleCollider>().bounds.size.y;

		float ballH = _ball.transform.position.y;
		// For example, a collider 1.8 tall and a ball at height 0.6 give 0.33, which is MIDDLE;
		// this method never returns TOP.
		float f = ballH/tall;
		if(f < 0.25f) {
			return TouchPoint.LOW;
		}
		else if(f < 0.5f) {
			return TouchPoint.MIDDLE;
		}

		return TouchPoint.HIGH;
	}
}
