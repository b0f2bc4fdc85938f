/*
 * Stages a free-kick run-up. The player is first placed at the ball, and a FakeMovingBall is
 * spawned at a random point 8 to 11 units away, pulled back inside the goal-line and side limits.
 * The player then starts further out on a run line and is tweened linearly to the ball over the
 * level's ballComeTime, with physics off. On arrival, physics is restored and onHitBall resets the
 * session. Depending on teammates, heights, facing and mode, it then switches to DribbleAI with
 * two dribbles or to ShootAI with a touch point and a delayed ball effect.
 */
using UnityEngine;
using DG.Tweening;
public class RunToShootAI : BaseAI {

    public GameObject playerPrefab;
	private float _startTime;
	private float ballComeTime;
	private Vector3 playerDir = Vector3.zero;
	
	// Use this for initialization
	void Start () 
	{
        GameSession.instance.isPlayingAni = true;//游戏播放动画设置true
		LevelData levelData = LevelManager.instance.getDataByLevel (GameSession.level);
		Vector3 dir = _door.transform.position - _ball.transform.position;
		// Flattened so the aim direction stays horizontal.
		dir.y = 0;
		dir = dir.normalized;
		//设置玩家位置
		transform.position = _ball.transform.position;
		Quaternion q= Quaternion.LookRotation (dir);
		// Balls on the positive-x side take yaw offsets from -130 to 30 degrees; otherwise from
		// -30 to 130, mirroring the spread.
		if(levelData.ballPos.x > 0)
			q = q * Quaternion.Euler (0, Random.Range (-130f, 30f), 0);
		else 
			q = q *Quaternion.Euler(0, Random.Range(-30f, 130f), 0);
		Vector3 finalDir = q*Vector3.forward;
		GameObject ballPrefab = Resources.Load<GameObject > ("prefabs/FakeMovingBall");
		GameObject fakeMovingBall = GameObject.Instantiate (ballPrefab);
		fakeMovingBall.GetComponent<FakeMovingBall> ().targetPos = _ball.transform.position;
		
		Vector3 playerPos = transform.position + finalDir * Random.Range(8f, 10f);//设置范围角度8,10
		// Within 5 units of the goal's z, drops the forward part and places the point sideways at
		// 9 to 11 units.
		if (playerPos.z > GameConfig.doorPos.z - 5) 
		{
			finalDir.z = 0;
			playerPos = transform.position + finalDir.normalized * Random.Range(9f, 11f);
		}
		
		// Beyond 34 units to either side of the goal in x, drops the sideways part instead.
		if (playerPos.x >= GameConfig.doorPos.x + 34 || playerPos.x <= GameConfig.doorPos.x - 34) 
		{
			Debug.LogWarning("get you");
			finalDir.x = 0;
			playerPos = transform.position + finalDir.normalized * Random.Range(9f, 11f);
		}
		
		// The height is random, independent of the ball's height.
		playerPos.y = Random.Range(1.0f, 3.5f);
		fakeMovingBall.transform.position = playerPos;

		_startTime = Time.time;
		ballComeTime = levelData.ballComeTime;
		playerDir = fakeMovingBall.transform.position - transform.position;
		playerDir.y = 0;
		GameSession.instance.isFirstBallReady = false;
		GameSession.instance.lastAction = ActionType.FreeKick;
		initPlayer ();
	}

	void initPlayer()
	{
		Vector3 originPos = transform.position;
		originPos.y = 0;
		GetComponent<BasePlayer>().disableAni = true;
		GetComponent<BasePlayer>().run();
        //防止重叠
		LevelData levelData = LevelManager.instance.getDataByLevel (GameSession.level);
		// The ternary covers the whole comparison, so the x offset is 1 when ballPos.x is positive
		// and the random factor is nonzero, else -1; for example, ballPos.x=2 usually gives
		// (1,0,-1).
		Vector3 dir = Vector3.back + new Vector3(Random.Range(0, 1.5f) * levelData.ballPos.x> 0? 1:-1, 0, 0) ;
		// The start distance scales at 3.5 units per second of run time; for example, a
		// ballComeTime of 2 starts the player about 7 units out.
		transform.position = originPos + dir.normalized * levelData.ballComeTime * 3.5f;
        transform.rotation = Quaternion.LookRotation(originPos - transform.position);
		transform.DOMove (originPos + dir.normalized * 0.5f, levelData.ballComeTime).OnComplete (() => {
			onArrive();
		}).SetEase (Ease.Linear);
		// Kinematic with the collider off, so physics does not push the tweened player until
		// onArrive restores both.
		GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<Collider>().enabled = false;
	}

	void onArrive()
	{
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Collider>().enabled = true;
		
		onHitBall ();
	}
	void onHitBall()
	{
		GameSession.instance.lastHitBallPlayer = gameObject;
		GameSession.instance.HoldingBallTeamMate = this.gameObject;
		GameSession.instance.reset ();
		if (checkCanDribble (getTouchPoint())) 
		{
			// Only the dribble branch sets shooted here.
			GameSession.instance.shooted = true;
			DribbleAI	ai = setAI<DribbleAI> ();
			ai.maxDribbleNum = 2;
		}
		else 
		{
			ShootAI ai = setAI<ShootAI> ();
			ai.touchPoint = getTouchPoint ();
			GameSession.instance.isFirstBallReady = true;
			GameSession.instance.getBallEffect = true;
			// The sound and a 1.2-second effect at the ball appear 0.05 seconds after the switch.
			DelayCall.call ((object p) => 
			{
				SoundManager.playSound (SoundManager.instance.getBall);
				GameObject getBallEffect = Resources.Load<GameObject > ("prefabs/GetBallEffect");
				GameObject IgetBallEffect = GameObject.Instantiate (getBallEffect) as GameObject;
				IgetBallEffect.transform.position = _ball.transform.position;
				Destroy(IgetBallEffect, 1.2f);
			}, 0.05f);
		}
	}
	TouchPoint getTouchPoint()
	{
		float footHeight = GetComponent<CapsuleCollider> ().bounds.size.y;
		float relativeHeight = _ball.transform.position.y;
		// Ball height above the player's origin as a fraction of the capsule height; for example,
		// a capsule of 2 with the ball 1.0 above gives 0.5, which is MIDDLE.
		float degHeight =  (relativeHeight - transform.position.y)/footHeight;
		if (degHeight < 0.45f)
			return TouchPoint.LOW;
		if (degHeight < 0.65f)
			return TouchPoint.MIDDLE;
		return TouchPoint.HIGH;
	}
	/// <summary>
	/// Dribbling needs a lone player near the ground, the ball no higher than 2.2 and at most 0.6
	/// behind in z, facing within 75 degrees of +z, a mode other than academy, and mustShoot false.
	/// </summary>
	bool checkCanDribble(TouchPoint p)
	{
		Transform thisTrans = transform;
		Transform ballTrans = _ball.transform;
		if (GameSession.instance.teamMates.Count > 1)
			return false;
		if (thisTrans.position.y > 0.22f)
			return false;
		if (ballTrans.position.y > 2.2f)
			return false;
		if (ballTrans.position.z + 0.6f < thisTrans.position.z)//球在自己身后
			return false;
		if (Mathf.Abs(Quaternion.Angle(thisTrans.rotation, Quaternion.LookRotation(Vector3.forward))) >= 75)
			return false;
		if (GameSession.mode == GameMode.ACADEMY || DribbleAI.mustShoot (this.gameObject, transform.forward))
			return false;
		return true;
	}
	/// <summary>
	/// Calls onArrive directly, without waiting for the tween to complete.
	/// </summary>
	void ra()
	{
		onArrive ();
	}
}
