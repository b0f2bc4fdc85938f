/*
 * Drives a teammate who waits to receive a pass. Each frame, Update runs a fixed chain of checks:
 * game end, reaction delay, leaving the allowed radius, then chasing the ball. It stops at the
 * first check that takes the frame. The chase predicts where the ball will cross a plane through
 * the player that faces the ball, and steers there at a speed capped by maxSpd. Ball contact
 * arrives through handlers that Start registers on the player's BallTriggers and OnDestroy
 * removes. A valid contact either sets a win or hands control to ShootAI.
 */
using UnityEngine;
public class GetPassBallAI : BaseAI
{
	protected Rigidbody _rig;
	protected float _playerTall;
	protected float _startTime;
	protected Ball ballCom;
	protected Transform _myTrans;
	protected Transform _ballTrans;
	protected Transform _doorTrans;
	protected BasePlayer player;
	protected Rigidbody _ballRig;
	protected float maxSpd = 5f;
	private LevelData levelData;
	public float reactTime = 0.35f;//接应延迟时间
	protected PlayerMove moveComp;
	private bool _hitTrigger;
	/// <summary>
	/// Set only when the target player stops the ball; checkIsGameEnd waits 0.15 s past it before
	/// switching to rest.
	/// </summary>
	private float _stopBallTime;
	protected Vector3 ballVel
	{
		get { return _ballRig.velocity;}
	}
	/// <summary>
	/// Radius used both around _startPos and around the player; Start sets it to 11 with
	/// ShoesBuff.acceptBallFaster, otherwise 7.
	/// </summary>
	private float range = 7f;
	private Vector3 _startPos = Vector3.zero;
	private Plane _plane = new Plane();
	private BallDropPoint _ballDropPoint = new BallDropPoint();
	protected void Start ()
	{
		_startPos = transform.position;
		moveComp = GetComponent<PlayerMove>();
		moveComp.rotateSpd = 15f;
		_ballTrans = _ball.transform;
		_myTrans = transform;
		_doorTrans = _door.transform;
		_ballRig = _ball.GetComponent<Rigidbody>();
		player = GetComponent<BasePlayer>();
		// Handlers are added here and removed in OnDestroy with the same method, so the two loops
		// must stay in step.
		BallTrigger[] tempTriggers = player.triggers;
		for (int i = 0; i < tempTriggers.Length; i++)
		{
			tempTriggers[i].onHitBallHandler.Add (onHitBallTrigger);
		}
		maxSpd = player.maxSpd*1.0f;
		// Example: player.maxSpd 4 gives maxSpd 4.6 with the shoe buff.
		maxSpd = ShoesBuff.moveFaster? maxSpd*1.15f:maxSpd;
		_playerTall = GetComponent<Collider>().bounds.size.y;
		GetComponent<APlayer>().disableAni = false;
		player.toogleBallTriggers(true);
		_ani.paused = false;
		_startTime = Time.time; 
		_rig =GetComponent<Rigidbody>();

		ballCom = _ball.GetComponent<Ball>();
		levelData = LevelManager.instance.getDataByLevel(GameSession.level);
		range = ShoesBuff.acceptBallFaster ? 11f : 7f;
	}
	private void Update ()
	{
		// Each check returns true when it has handled the frame, so turning toward the ball
		// happens only when none did.
		if (checkIsGameEnd ())
			return;
		if (checkIsReact ())
			return;
		if (checkIsOutOfRange ())
			return;
		if (checkNeedChaseBall())
			return;
		if(player.ground)
		{
			// The player only turns in place when nearly still (squared speed below 0.1).
			if(_rig.velocity.sqrMagnitude < 0.1f)
				moveComp.looAtTarget(_ballTrans.position,4f);
		}
	}
	private bool checkIsReact()
	{
		if (Time.time-_startTime < reactTime)
			return true;
		return false;
	}
	private bool checkIsOutOfRange()
	{
		//超出范围的话就去休息
		if ((_myTrans.transform.position-_startPos).magnitude > range)
		{
			setAI<PlayerRestAI>();
			Debug.Log ("player out of range");
			return true;
		}
		return false;
	}
	private bool checkNeedChaseBall()
	{
		if (!player.ground)
			return false;
		
		// Horizontal distance only; while airborne this returns false so Update falls through.
		Vector3 dir = _ballTrans.position-_myTrans.position;
		dir.y = 0;
		float dis = dir.magnitude;
		if(dis <= range)
		{
			moveToBallDropPos();
			return true;
		}
		return false;
	}
	virtual protected void moveToBallDropPos()
	{
		BallDropPoint point = getCatchBallPoint();
		Vector3 dropPos = point.pos;
		float reachTime = point.reachTime;
		var dropY = dropPos;
		dropPos.y = 0;
		var myPos = _myTrans.position;
		myPos.y = 0;
		var newDir = dropY-myPos;
		newDir.y = 0;
		var movDir = newDir.normalized;
		// dropY keeps its height while myPos is flattened, so a high drop point adds to dis.
		// Example: dis 2 and reachTime 0.5 gives spd 4, capped at maxSpd; with reachTime 0 the
		// player runs at maxSpd.
		float dis = Vector3.Distance(dropY, myPos);
		float spd = maxSpd;

		if (reachTime > 0)
		{
			spd = dis/reachTime;
			if (spd > maxSpd)
				spd = maxSpd;
		}
		if(player.ground)
		{
			float wandering = 0f;
			ArriveMoveEnum arriveType = ArriveMoveEnum.PRE_DECELERATE;
			if(dis > 0.25f)
				moveComp.moveUpdate(dropY,spd,wandering,arriveType,false);
		}
	}
	private bool checkIsGameEnd()
	{
		if(GameSession.instance.isWin || GameSession.instance.isLose)
		{
			// _stopBallTime stays 0 unless the target player stopped the ball, so the 0.15 s delay
			// only matters in that case.
			if(levelData.isPass && Time.time - _stopBallTime >= 0.15f)
			{
				setAI<PlayerRestAI>();
				return true;
			}
		}
		return false;
	}
	private bool isMostNearBallDir
	{
		get
		{
			var order = GameStatus.instance.getNearBallFriendOrder(gameObject);
			// True for the nearest friend not holding the ball, or for the second nearest while
			// teamMates[0] holds it.
			if(order == 0&&GameSession.instance.HoldingBallTeamMate != gameObject)
				return true;
			if(order == 1&& GameSession.instance.HoldingBallTeamMate == GameStatus.instance.teamMates[0].gameObject)
				return true;
			return false;
		}
	}
	virtual protected BallDropPoint getCatchBallPoint()
	{
		// c points horizontally from ball to player, so the plane normal -c faces the ball.
		Vector3 c = _myTrans.position - _ballTrans.position;
		c.y = 0;
		c = c.normalized;
		// 我的平面法线向量
		_plane.SetNormalAndPosition(-c, _myTrans.position);
		// 计算出球的移动方向射线
		var ballDir = ballVel;
		ballDir.y = 0;
		Ray ray = new Ray(_ballTrans.position , ballVel);
		// 球移动到我的点 离我的时间
		float distance = -1;
		// The Raycast result is ignored and distance is used as it is set.
		_plane.Raycast(ray, out distance);
		// 球将要接触到的我方向的点
		var p = ray.GetPoint(distance);

		var tmp = p;
		tmp.y = 0;

		var reachTime = 0f;
		float ballMoveDis = Vector3.Distance(tmp, _myTrans.position);
		// Example: ray distance 6 at horizontal speed 12 gives 0.5 s; reaching a point 2 away at
		// maxSpd 5 takes 0.4 s, and 0.5 ≤ 0.6, so the crossing point is used.
		float ballMoveTime = distance / ballDir.magnitude;
		float maxPlayerMoveTime = ballMoveDis / maxSpd;	// 按照最大速度所需要消耗的时间
		if (ballMoveTime <= maxPlayerMoveTime * 1.5f)
		{
			p = ray.GetPoint(distance);
			var ballPos = _ballTrans.position;
			ballPos.y = 0;
			reachTime = Vector3.Distance(tmp,ballPos)/ballDir.magnitude;
			_ballDropPoint.reachTime = reachTime;
			_ballDropPoint.pos = tmp;
		}
		else
		{
			// A reachTime of 0 with the player's own position makes moveToBallDropPos stay put,
			// since dis is within 0.25.
			_ballDropPoint.reachTime = 0;
			_ballDropPoint.pos = _myTrans.position;
		}

		// 球的位置出现显著y轴变化，则我应该起跳
		if (p.y > _playerTall*1.5f)
		{
			_ballDropPoint = ballCom.getDropPoint(_playerTall);
		}

		// 球的飞行方向与我的方向一致，则我不能接到球 ! 否则角度夹角会影响到最终结果的正负关系
		if (Vector3.Dot(ballDir.normalized,c.normalized) < 0)
		{
			_ballDropPoint.reachTime = 0;
			_ballDropPoint.pos = _ballTrans.position;
		}
		return _ballDropPoint;
	}
	virtual protected void onHitBallTrigger(BallTrigger p,TouchPoint touchPoint)
	{
		// Contacts in the first 0.1 s are ignored; isLose is read only after checkIsOutOfCam has
		// run.
		if (Time.time - _startTime < 0.1f)
			return;
		if (GameSession.instance.isWin)
			return;
		if (!GameSession.instance.shooted)
			return;
		if (GameSession.instance.holded)
			return;
		CheckIsGameOver.instance.checkIsOutOfCam();
		if (GameSession.instance.isLose)
			return;
		if (_hitTrigger)
			return;
		// Nothing in this class clears _hitTrigger, so each instance handles at most one contact.
		_hitTrigger = true;
		GameSession.instance.isPlayerNotShooted = false;
		if (GetComponent<TargetPlayerFlag>() != null)
		{
			onHitTargetPlayer(touchPoint);
		}
		else
		{
			onHitNotTargetPlayer(touchPoint);
		}
	}
	private void onHitNotTargetPlayer(TouchPoint touchPoint)
	{
		GameSession.instance.usingHead = touchPoint == TouchPoint.TOP;
		showHitBallEffect ();
		GetComponent<BasePlayer> ().stopBall (touchPoint, Quaternion.LookRotation (transform.forward));
		GameSession.instance.lastBallVel = GameSession.instance.shootDir * _ballRig.velocity.magnitude;
		GameSession.instance.lastHitBallPlayer = gameObject;
		GameSession.instance.HoldingBallTeamMate = gameObject;
		ShootAI ai = setAI<ShootAI>();
		ai.touchPoint = touchPoint;
		GameSession.instance.reset ();
		// Set again after reset so the value holds past that call.
		GameSession.instance.usingHead = touchPoint == TouchPoint.TOP;
	}
	private void onHitTargetPlayer(TouchPoint touchPoint)
	{
		if (!GameSession.instance.isLose)
			GameSession.instance.isWin = true;
		GameSession.instance.lastHitBallPlayer = gameObject;
		GameSession.instance.usingHead = touchPoint == TouchPoint.TOP;
		GameSession.instance.isPlayerNotShooted = false;
		showHitBallEffect ();
		GetComponent<BasePlayer> ().stopBall (touchPoint, Quaternion.LookRotation (transform.forward));
		_stopBallTime = Time.time;
		_rig.velocity *= 0.25f;
		var targetDir = _ballTrans.position - _myTrans.position;
		targetDir.y = 0;

		transform.rotation = Quaternion.LookRotation(targetDir);
		// 球的运动方向
		var dir = _ballRig.velocity;
		var balldir = dir;
		// 球的移动速度
		float speed = balldir.magnitude*0.03f;
		// 只计算横纵v
		balldir = targetDir.normalized;
		balldir *= speed;
		balldir.y = (_ballRig.velocity.y)*0.1f;
		// 球的接触速度设定为指向面向的固定速度
		// 受风影响彻底关闭
		ballCom.affectByWind = false;
		_ballRig.velocity = balldir;
	}

	virtual protected void showHitBallEffect()
	{
		SoundManager.playSound (SoundManager.instance.academyGoalSound, 0f, 1f, 1f);
		GameSession.instance.getBallEffect = true;
		// The effect is spawned after a 0.001 s delay at the ball's position at that moment and
		// destroyed 1.2 s later.
		DelayCall.call((x)=>{

			GameObject ball = Resources.Load<GameObject>("prefabs/GetBallEffect");
			GameObject effect = GameObject.Instantiate(ball);
			effect.transform.position = _ballTrans.position;
			GameObject.Destroy(effect,1.2f);

		},0.001f, null);
	}


	private void OnDestroy()
	{
		BallTrigger[] tempTriggers = player.triggers;
		for (int i = 0; i < tempTriggers.Length; i++)
		{
			tempTriggers[i].onHitBallHandler.Remove (onHitBallTrigger);
		}
	}
}
