/*
 * Drives one opposing player every frame. Update walks a fixed priority chain of check methods and
 * stops at the first that returns true, so earlier checks win. Most checks hand control to another
 * AI through setAI and set _hitTrigger, which blocks the tackle, jump and rotate checks from
 * firing again for this instance. Every timing window is measured from _startTime, which Start
 * sets. Start caches components and registers onHitBallTrigger on the player's ball triggers, and
 * OnDestroy removes it again. Decisions read shared state in GameSession.instance and
 * GameStatus.instance, such as shooted, isDribble and each AI's nearest-to-ball order.
 */
#define AIDEBUG

using UnityEngine;
using System.Collections.Generic;
using System;

public class EnemeyPlayerAI : BaseAI
{
	private Rigidbody _rig;
	private float maxSpd = 3f;
	private float _playerTall;
	private float _startTime;
	private Ball ballCom;
	private Transform _ballTrans;
	private Transform _myTrans;
	private Transform _doorTrans;
	private BasePlayer player;
	private Rigidbody _ballRig;
	private LevelData levelData;
	private PlayerMove moveComp;
	public float reactTime = 0.1f;
	public float taclePassReactTime = 0.45f;
	public float taclePassReactDis = 5f;
	private Vector3 _startPos;
	/// <summary>
	/// Written by chaseBall; checkNeedRunPosition waits 1 s after it.
	/// </summary>
	private float _lastChaseBallTime;
	private float _lastRunPositionTime;
	/// <summary>
	/// Set once this AI commits to a tackle, jump, rotate or kick. Nothing in this class clears it,
	/// so each such action fires at most once per instance.
	/// </summary>
	private bool _hitTrigger;

	// Use this for initialization
	protected virtual void Start ()
	{
		_lastRunPositionTime = Time.time;
		moveComp = GetComponent<PlayerMove> ();
		moveComp.rotateSpd = 25f;
		_myTrans = transform;
		_doorTrans = _door.transform;
		_ballTrans = _ball.transform;
		_ballRig = _ball.GetComponent<Rigidbody> ();
		player = GetComponent<BasePlayer> ();
		_startPos = _myTrans.position;
		BallTrigger[] triggers = player.triggers;
		foreach (BallTrigger p in triggers) {
			// The same handler serves both first contact and continued contact; once _hitTrigger
			// is set, the handler returns early.
			p.onHitBallHandler.Add (onHitBallTrigger);
			p.onHitBallStayHandler.Add (onHitBallTrigger);
		}
		_playerTall = GetComponent<Collider> ().bounds.size.y;
		// Each AI runs at 90–100% of the player's max speed, so opponents differ slightly in pace.
		// For example, a player.maxSpd of 5 gives 4.5 to 5.
		maxSpd = player.maxSpd * UnityEngine.Random.Range (0.9f, 1f);
		player.disableAni = false;
		_rig = GetComponent<Rigidbody> ();
		_startTime = Time.time;
		ballCom = _ball.GetComponent<Ball> ();
		levelData = LevelManager.instance.getDataByLevel (GameSession.level);
		// Only yaw stays free, so contacts cannot tip the body over.
		_rig.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		
		// Runs last, so the BuffManager values replace the inspector defaults of reactTime,
		// taclePassReactTime and taclePassReactDis.
		InitEnemeyPlayerAbility pd = new InitEnemeyPlayerAbility ();
		pd.InitEnemeyPlayerAI (this);
	}
	
	void Update ()
	{
		// Cleared every frame; chaseBall sets it again while this player is close to a dribbled
		// ball.
		player.keepAlert = false;
		if (checkIsGamePaused ()) {
			return;
		}
		if (checkIsGameEnd ()) {
			return;
		}
		if (checkNeedTacleWhenShot()){
			return;
		}
		if (checkNeedTacleBall ()) {
			return;
		}
		if (checkNeedTaclePlayer ()) {
			return;
		}
		if (checkNeedSuddenRotate ()) {
			return;
		}
		// The reaction delay sits after the tackle and rotate checks, so those can fire at once
		// while slide, jump and chase wait for it.
		if (checkNeedReact ()) {
			return;
		}
		if (checkNeedSlideTacleBall ()) {
			return;
		}
		if (checkNeedJump ()) {
			return;
		}
		if (checkNeedChaseBall ()) {
			return;
		}
		if (checkNeedRunPosition ()) {
			return;
		}
		// Fallback when nothing else acted: a grounded, nearly still player (speed under about
		// 0.32) turns toward the ball.
		if (!_hitTrigger && player.ground) {
			// not moving , sight ball move	
			if (_rig.velocity.sqrMagnitude < 0.1f) {
				moveComp.looAtTarget (_ballTrans.position, 10f);
			}
		}
	}
	
	bool checkNeedReact ()
	{
		// The delay is halved after the ball hit the goal or a player, so a reactTime of 0.1
		// becomes 0.05 s.
		float ra = 1f;
		if (GameSession.instance.hitDoor || GameSession.instance.hitPlayer) {
			ra = 0.5f;
		}
		if (Time.time - _startTime < reactTime * ra) {
			return true;
		}
		return false;
	}
	
	bool checkIsGamePaused ()
	{
		// Before the shot, this AI swaps itself for the waiting AI; returning true stops the rest
		// of Update.
		if (GameSession.instance.shooted == false) {
			this.setAI<EnemeyPlayerWaitAI> ();
			return true;
		}
		return false;	
	}
	
	bool checkIsGameEnd ()
	{
		// Both outcomes replace this AI. On levels whose data is marked passed, the player only
		// rests instead of reacting.
		if (GameSession.instance.isWin) {
			if (levelData.isPass) {
				this.setAI<PlayerRestAI> ();
			} else {	
				this.setAI<EnemeyPlayerSadAI> ();
			}
			return true;
		}
		if (GameSession.instance.isLose || GameSession.instance.holded) {
			if (levelData.isPass) {
				this.setAI<PlayerRestAI> ();
			} else {
				this.setAI<EnemeyPlayerHappyAI> ();
			}
			return true;
		}
		return false;
	}
	
	bool checkNeedSlideTacleBall ()
	{
		if (!player.ground) {
			return false;
		}
		if (_hitTrigger) {
			return false;
		}
		Vector3 ballPos = _ballTrans.position;
		Vector3 myPos = _myTrans.position;
		float myTime = Time.time - _startTime;
		// No slide in the first 0.32 s after this AI started.
		if (myTime < 0.32f) {
			return false;
		}
		if (GameSession.instance.shooted && player.ground) {
			// The ball counts as low when it is under 0.8, or under 1 and falling.
			if (_ballTrans.position.y < 0.8f || (_ballTrans.position.y < 1f && _ballRig.velocity.y < 0f)) {
				// player speed enough
				if (_rig.velocity.sqrMagnitude >= maxSpd * maxSpd * 0.8f) {
					Vector3 dir = ballPos - myPos;
					dir.y = 0f;
					float sqrMagnitude = dir.sqrMagnitude;
					// Horizontal distance must be between 2 and about 3.87 units (4 to 15
					// squared).
					if (sqrMagnitude > 4f && sqrMagnitude <= 15f) {
						if (_ballRig.velocity.sqrMagnitude > maxSpd * maxSpd) {
							if (isMostNearBallThanFowards (sqrMagnitude)) {
								// d1 requires the ball to move roughly along this player's facing,
								// and d3 requires the ball not to be far behind that facing. d2
								// compares the player's velocity with the ball-to-player
								// direction.
								float d1 = Vector3.Dot (_ballRig.velocity.normalized, _myTrans.forward);
								float d2 = Vector3.Dot (-dir, _rig.velocity.normalized);
								float d3 = Vector3.Dot (dir.normalized, _myTrans.forward);
								// and if ball close and move forward	
								if (d1 > 0.3f && d2 >= 0f && d3 > -0.5f) {
									
									// The slide runs at 1.2 times speed.
									setAI<SlideTacleAI> ().spdRatio = 1.2f;
									_hitTrigger = true;
									return true;
								}
							}
						}
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Takes a squared distance. Returns false if any teammate is as close or closer horizontally
	/// (ties count as closer), and true for an empty list.
	/// </summary>
	bool isMostNearBallThanFowards (float sqrtDisToBall)
	{
		for (int i = 0; i < GameStatus.instance.teamMates.Count; i ++) {
			Vector3 dir = _ballTrans.position - GameStatus.instance.teamMates [i].transform.position;
			dir.y = 0f;
			float sqrMagnitude = dir.sqrMagnitude;
			if (sqrMagnitude <= sqrtDisToBall) {
				return false;
			}
		}
		
		return true;	
	}
	
	bool checkNeedTacleBall ()
	{
		if (!player.ground) {
			return false;
		}
		if (_hitTrigger) {
			return false;
		}
		Vector3 ballPos = _ballTrans.position;
		Vector3 myPos = _myTrans.position;
		Quaternion lookRotate = Quaternion.LookRotation (ballPos - myPos);
		// shoted and jump out	
		if (GameSession.instance.enemeyTacledBall == false && GameSession.instance.shooted && (Time.time - _startTime < 0.35f)) {
			Vector3 dir = ballPos - myPos;
			dir.y = 0f;
			float e = dir.sqrMagnitude;
			// Horizontal distance must be 0.3 to about 2.24 (0.09 to 5 squared), and ball speed
			// must exceed 12 (144 squared).
			if (e > 0.09f && e < 5f) {
				Vector3 velo = _ballRig.velocity;
				// shoot fast enough
				if (velo.sqrMagnitude > 144f) {
					Vector3 v2 = _ballRig.velocity;
					v2.y = 0f;
					v2 = v2.normalized;
					float ra1 = Vector3.Dot (v2, -_myTrans.forward.normalized);
					float ra2 = Vector3.Dot (v2, -dir.normalized);
					
					// ra1 requires the ball to travel along this player's facing axis in either
					// direction; ra2 requires the ball to head toward the player.
					if (Mathf.Abs (ra1) >= 0.7f && ra2 >= 0.35f) {
						// Below 1.2 times body height the player blocks, or dodges when the ball
						// is above 1.2 and the shoe buff allows. A higher ball, up to 1.65 times
						// body height and with tighter alignment, triggers a jump or a dodge.
						if (ballPos.y < _playerTall * 1.2f) {
							
							if( ballPos.y > 1.2f && ShoesBuff.avoidBall ){
								
								setAI<AvoidBallAI> ();
							}else{
								
								setAI<EnemeyPlayerTacleBallAI> ();
							}
							_hitTrigger = true;
						} else if (ra2 > 0.85f & ra1 > 0.8f && ballPos.y < _playerTall * 1.65f) {
							if( ShoesBuff.avoidBall ){ // if has ShoesBuff, no add head
							
								setAI<AvoidBallAI> ();
							}else{
							
								var jumpAI = setAI<EnemeyPlayerJumpAI> ();
								jumpAI.needRotate = false;
								jumpAI.fromTime = Time.time;
							}
							_hitTrigger = true;
						}
						// Returns true even when neither height band matched. The frame then ends
						// without setting _hitTrigger, so the check repeats next frame.
						return true;
					}
				}
			}
		}
		return false;
	}
	
	bool checkNeedTaclePlayer ()
	{
		if (!player.ground) {
			return false;
		}
		if (GameSession.instance.HoldingBallTeamMate == null) {
			return false;
		}
		Vector3 ballPos = _ballTrans.position;
		Vector3 ownPos = _myTrans.position;
		float disToBall = Vector3.Distance (ownPos, ballPos);
		bool lookBall = false;
		// Only the AI ranked nearest (order 0) and within 1.68 of the ball may tackle the
		// dribbler, and only during the first half of the dribble progress.
		if (disToBall <= 1.68f && !_hitTrigger && GameSession.instance.isDribble && player.ground) {
			if (_ballTrans.position.y < 1.6f) {
				Transform playerTrans = GameSession.instance.HoldingBallTeamMate.transform;
				DribbleAI playerCom = playerTrans.GetComponent<DribbleAI> ();
				Vector3 _playerFoward = playerTrans.forward;
				Vector3 _aiToTarget = _myTrans.position - playerTrans.position;
				int order = GameStatus.instance.getNearBallEnemeyOrder (gameObject);
				// Positive when this player faces toward the holder; it must exceed 0.1.
				float _angle = Vector3.Dot (_myTrans.forward, -(_aiToTarget.normalized));
				if (_angle > 0.1f && order == 0 && playerCom.dribbleProgress <= 0.5f) {
					lookBall = true;
				}
			}
		}
		
		if (lookBall) {
			
			setAI<EnemeyPlayerTaclePlayerlAI> ();
			_hitTrigger = true;
			return true;
		}
		return false;
	}
	
	bool checkNeedTacleWhenShot(){
		
		if (GameSession.instance.isDribble) {
			return false;
		}
		if (!player.ground) {
			return false;
		}
		if (_hitTrigger) {
			return false;
		}
		if (GameSession.instance.HoldingBallTeamMate == null) {
			return false;
		}
		// Only in the first 0.25 s, and only while moving at about 71% of max speed or more (0.5
		// on the squared speed).
		if (_rig.velocity.sqrMagnitude < maxSpd*maxSpd*0.5f) {
			return false;
		}
		if (Time.time - _startTime > 0.25f) {
			return false;
		}
		Transform playerTrans = GameSession.instance.HoldingBallTeamMate.transform;
		Vector3 ballPos = _ballTrans.position;
		Vector3 ownPos = _myTrans.position;
		float disToBall = Vector3.Distance (ownPos, ballPos);
		float disToPlayer = Vector3.Distance (_myTrans.position, playerTrans.position);
		int order = GameStatus.instance.getNearBallEnemeyOrder (gameObject);
		Vector3 ballDir = _ballRig.velocity;
		ballDir.y = 0f;
		// One slide per session, guarded by slideTacled. It needs the ball low and within 3.5, the
		// holder 0.8 to 4.5 away, and a horizontal ball speed above about 3.87.
		if (GameSession.instance.slideTacled == false && ballPos.y < 1.05f && disToBall < 3.5 && disToPlayer >= 0.8f && disToPlayer <= 4.5f && ballDir.sqrMagnitude > 15f) {
			Vector3 forwardToAi = ballPos - playerTrans.position;
			forwardToAi.y = 0f;
			Vector3 toBall = ownPos - ballPos;
			toBall.y = 0f;
			float a1 = Vector3.Dot (toBall.normalized, _myTrans.forward);
			float a2 = Vector3.Dot (_myTrans.forward, ballDir.normalized); 
			// a1 ≤ 0 means the player faces the ball. |a2| < 0.65 means the ball crosses the
			// facing at roughly 49 to 131 degrees.
			if (a1 <= 0f && a2 < 0.65f && a2 > -0.65f) {
				
					// Aims 1.5 units ahead of the ball along its path. The slide happens only if
					// that point is within 45 degrees, and the facing snaps onto it first.
					Vector3 forwardBallPos = ballPos + ballDir.normalized*1.5f;
					Vector3 forwardAidir = forwardBallPos - _myTrans.position;
					forwardAidir.y = 0f;
					float a = Vector3.Angle(forwardAidir, _myTrans.forward);
					if( Mathf.Abs(a) <= 45f){
						
						_myTrans.forward = forwardAidir.normalized;
						setAI<SlideTacleAI>();
						_hitTrigger = true;
						GameSession.instance.slideTacled = true;
						return true;
					}
				
			}
		}
		// attack to holder
		if (disToPlayer <= 1.5f && disToBall <= 1.5f && order == 0) {
			Vector3 _dir = _ballRig.velocity;
			_dir.y = 0;
			_dir = _dir.normalized;
			// Normalizing a zero vector yields zero, which this test detects.
			if (_dir.sqrMagnitude == 0f) {
				// shoot from corner mode, velocity == 0 ,but have a dir
				_dir = GameSession.instance.shootDir;
				_dir.y = 0f;
				_dir = _dir.normalized;
			}
			float ra = Vector3.Dot (_dir, -_myTrans.forward.normalized);
			if (Mathf.Abs (ra) >= 0.6f) {
				setAI<EnemeyPlayerTaclePlayerlAI> ();
				_hitTrigger = true;
				return true;
			}
		}
		return false;
	}
	
	bool checkNeedSuddenRotate ()
	{
		if (!_hitTrigger && GameSession.instance.isDribble && player.ground) {
			
			if (_ballTrans.position.y < 1.6f) {
				Vector3 _aiToTarget = _ballTrans.position - _myTrans.position;
				_aiToTarget.y = 0f;
				Transform playerTrans = GameSession.instance.HoldingBallTeamMate.transform;
				DribbleAI playerCom = playerTrans.GetComponent<DribbleAI> ();
				// Early in a dribble (progress up to 0.2), with the ball within 8 units (64
				// squared), the nearest AI looks at a point 5 units ahead of the ball along the
				// holder's facing. It turns when that point is more than 45 degrees off.
				if (playerCom != null && playerCom.dribbleProgress <= 0.2f && _aiToTarget.sqrMagnitude < 64f) {
					
					int order = GameStatus.instance.getNearBallEnemeyOrder (gameObject);
					Vector3 faceToPos = _ballTrans.position + playerTrans.forward * 5f;
					Vector3 _dir = faceToPos - _myTrans.position;
					_dir.y = 0f;
					float angleFace = Vector3.Angle (_dir, _myTrans.forward);
					
					if (angleFace > 45f && order <= 0) {
						SuddenRotateAI rotateAI = setAI<SuddenRotateAI> ();
						rotateAI.newDir = _dir;
						_hitTrigger = true;
						return true;
					}
				}
			}
		}
		return false;
	}
	
	bool checkNeedChaseBall ()
	{
		if (!player.ground) {
			return false;
		}
		Vector3 ownPos = _myTrans.position;
		Vector3 ballPos = _ballTrans.position;
		Vector3 dirToBall = ownPos - ballPos;
		dirToBall.y = 0f;
		float disToBall = dirToBall.magnitude;
		
		// last player or has enemey player hit ball, go to tacle ball
		if (GameSession.instance.enemeys.Count <= 1) {
			if (disToBall <= 10f || GameSession.instance.hitSomthing) {
				chaseBall ();
				return true;
			}
		}
		
		GameObject followTarget = GameStatus.instance.getFollowTarget (gameObject); 
		if (followTarget == GameSession.instance.HoldingBallTeamMate && GameSession.instance.isDribble) {
			return chaseBall ();
		}
		int order = GameStatus.instance.getNearBallEnemeyOrder (gameObject);
		// An extra wait that grows with how far the ball started from this player's start. A
		// 15-unit gap with taclePassReactDis 5 gives dt 1, so the chase begins after
		// taclePassReactTime + 1 s; closer starts make dt negative.
		float dt = (Vector3.Distance (ballCom.startPos, _startPos) - taclePassReactDis) / 10f;
		// Only the two nearest AIs (order 0 or 1) react this way, and after 3 s they chase
		// regardless of distance.
		if (order <= 1) {
			if ((disToBall < taclePassReactDis && Time.time - _startTime > taclePassReactTime + dt)
				|| Time.time - _startTime >= 3f) {
				return chaseBall ();
			}
		}
		if (GameSession.instance.hitSomthing && order <= 1) {
			return chaseBall ();
		}
		// Any AI within 5 units of a dribbled ball chases it.
		if (disToBall <= 5f && GameSession.instance.isDribble) {
			return chaseBall ();
		}
		return false;
	}
	
	bool checkNeedRunPosition ()
	{
		if (!player.ground) {
			return false;
		}
		// Runs at most every 0.5 s, and not within 1 s of the last chase. Returning true only
		// damps velocity by 1% and skips the idle turn toward the ball for that frame.
		if (Time.time - _lastChaseBallTime < 1f) {
			return false;
		}
		if (Time.time - _lastRunPositionTime < 0.5f) {
			return false;
		}
		_lastRunPositionTime = Time.time;
		_rig.velocity *= 0.99f;
		return true;

	}
	
	
	bool checkNeedDefendDribble ()
	{
		if (GameSession.instance.isDribble && GameSession.instance.HoldingBallTeamMate != null) {
			float disToBall = Vector3.Distance (_myTrans.position, _ballTrans.position);
			GameObject followTarget = GameStatus.instance.getFollowTarget (gameObject);
			if (followTarget == GameSession.instance.HoldingBallTeamMate) {
				if (_myTrans.position.z > _ballTrans.position.z + 1.5f) {
					if (GameConfig.doorPos.z - _myTrans.position.z > 6f) {
						if (_myTrans.position.z - _ballTrans.position.z < 6f) {
							
							setAI<DefenceDribblePlayerAI> ();
							return true;
						}
					}
				}
			}
		}
		
		return false;
	}
	
	protected virtual bool isNearEnough {
		get {
			Vector3 ownToBall = _ballTrans.position - _myTrans.position;
			ownToBall.y = 0f;
			if (GameSession.instance.hitDoor || GameSession.instance.hitPlayer) {
				return ownToBall.magnitude < 20f;
			}
			return ownToBall.magnitude < 18f;
		}
	}
	
	bool chaseBall ()
	{
		// Start delay is the full taclePassReactTime on passed levels and half of it otherwise, so
		// 0.45 gives 0.225 s.
		float dt = levelData.isPass ? taclePassReactTime : taclePassReactTime * 0.5f;
		bool canChase = (Time.time - _startTime > dt);
		if (!canChase) {
			return false;
		}
		Vector3 ownToBall = _ballTrans.position - _myTrans.position;
		Vector3 dir = ownToBall;
		dir.y = 0f;
		float dis = dir.magnitude;
		Vector3 dirNor = dir.normalized;
		_lastChaseBallTime = Time.time;
		Vector3 predictPos = _ballTrans.position;
		float disY = _ballTrans.position.y - _myTrans.position.y - _playerTall;
		// When the ball is above head height, the player runs to where it drops.
		if (disY > 0f) {
			// for ball point
			predictPos = getFirstBallDropPoint ();
		} else {
			Vector3 ballSpd = _ballRig.velocity;
			Vector3 spdVec = ballSpd;
			spdVec.y = 0f;
			// Leads a fast ground ball unless it rolls almost straight at the player (d ≥ 0.95). t
			// is the time to close the gap at max speed: dis 6 and maxSpd 4 give t 1.5, and a ball
			// moving at 10 shifts the target 10 × 1.5 × 0.35 = 5.25 units.
			if (GameSession.instance.hitSomthing == false && spdVec.sqrMagnitude > maxSpd * maxSpd) {
				float d = Vector3.Dot(-dir.normalized, spdVec.normalized);
				if( d < 0.95f){						
					float t = dis / maxSpd;
					predictPos += _ballRig.velocity * t * 0.35f;
					predictPos.y = 0;
				}
			}
		}
		
		// Keeps the target 0.1 short of the door plane in z.
		if (predictPos.z > GameConfig.doorPos.z - 0.1f) {
			predictPos.z = GameConfig.doorPos.z - 0.1f;
		}
		Vector3 ownToPredict = predictPos - _myTrans.position;
		ownToPredict.y = 0;
		ownToPredict = ownToPredict.normalized;
		if (!GameSession.instance.isDribble) {
			// predict point	
			Vector3 lookDir = ownToPredict;
			// In the first 0.25 s near the ball, the player turns gradually and aims only 1.5
			// units ahead along the eased facing.
			if ((Time.time - _startTime < 0.25f) && dt > 0f && dis < 6f) {
				lookDir = Vector3.Lerp (_myTrans.forward, ownToPredict, Time.deltaTime * 5f).normalized;
				predictPos = predictPos = lookDir * 1.5f + _myTrans.position;
			} else {
				
				lookDir = ownToPredict;
			}
			float spd = disY > 0f ? maxSpd : maxSpd * 1f;
			if (dis > 0.15f) {
				moveComp.moveUpdate (predictPos, spd, 0f, ArriveMoveEnum.PRE_DECELERATE, false);
			} else {
				// too close, just rotate to ball
				_myTrans.rotation = Quaternion.LookRotation (lookDir);
			}
			// Near a high ball, the player pushes away from teammates within 2 units.
			if (predictPos.y > 1f && dis < 3f) {
				dontCollideWithForwards ();
			}
			return true;
		} else {
			// When pressing a dribbler within 5 units, the player steers from the holder's facing
			// slightly toward the ball. The path is tilted 1.5 degrees to one side, chosen by
			// which side of the ball this player is on and whether it is within 1.5 of the holder.
			if (GameSession.instance.HoldingBallTeamMate != null && dis < 5f) {
				Transform holder = GameSession.instance.HoldingBallTeamMate.transform;
				Vector3 _holderToDoor = _doorTrans.position - holder.position;
				_holderToDoor.y = 0f;
				Vector3 holderToSelf = _myTrans.position - holder.position;
				holderToSelf.y = 0f;
				float _holedAiDis = holderToSelf.magnitude;
				float _holderAngle = Vector3.Dot (holderToSelf.normalized, holder.forward);
				float ry = _holderAngle > 0f ? 0.01f : 0.01f;			
				Vector3 _ndir = Vector3.Lerp (holder.forward, dirNor, ry);
				float dui = _holedAiDis < 1.5f ? 1f : -1f;
				if (_myTrans.position.x > _ballTrans.position.x) {
					_ndir = Quaternion.Euler (0f, 1.5f * dui, 0f) * _ndir;
				} else {
					_ndir = Quaternion.Euler (0f, -1.5f * dui, 0f) * _ndir;
				}
				_ndir = _ndir.normalized;
				
				
				// The turn eases faster when beyond 3 units of the holder (10 × deltaTime) than
				// when within 3 (3 × deltaTime).
				float lerptime = _holedAiDis < 3f ? Time.deltaTime * 3f : Time.deltaTime * 10f;
				_ndir = Vector3.Lerp(_myTrans.forward, _ndir, lerptime);
				
				_ndir = _ndir.normalized;
					_ndir = _ndir * 1.5f + _myTrans.position;
				// Inside 0.8 of the holder, the target becomes the point 0.8 from the holder on
				// the side opposite this player.
				if (_holedAiDis < 0.8f) {
					_ndir = -holderToSelf.normalized * 0.8f + holder.position;
				}
				if (_ndir.z > GameConfig.doorPos.z) {
					_ndir.z = GameConfig.doorPos.z;
				}
				// Slows to 80% when behind the holder (dot below -0.65).
				float _tempSpd = _holderAngle < -0.65f ? maxSpd * 0.8f : maxSpd;
				moveComp.moveUpdate (_ndir, _tempSpd, 0f, ArriveMoveEnum.PRE_DECELERATE, false);
				if (dis < 2.5f) {
					// if near the ball, keepAlert
					player.keepAlert = true;
				}
				return true;
			}
			// During a dribble with no close holder, the player moves at 85% speed. The extra
			// moveUpdate argument is 3 when this player is ahead of the ball in z, and 2
			// otherwise.
			float suddenLeft = _myTrans.position.z > _ballTrans.position.z ? 3f : 2f;
			
			moveComp.moveUpdate (predictPos, (maxSpd * 0.85f), suddenLeft, ArriveMoveEnum.PRE_DECELERATE, false);
			return true;
		}
	}
	
	void dontCollideWithForwards ()
	{
		// Each teammate within 2 units adds a 0.02 step away, so nudges from several teammates
		// stack.
		GameSession.instance.teamMates.ForEach ((p) => {
			Transform ts = p.transform;
			float disToOwn = Vector3.Distance (ts.position, _myTrans.position);
			if (disToOwn < 2f) {
				// too near
				Vector3 dir = _myTrans.position - ts.position;
				dir.y = 0f;
				dir = dir.normalized;
				_myTrans.position += dir * 0.02f;
			}
		});
	}
	
	float getNearestEnemeyPlayerDis ()
	{
		float d = 10000f;
		List<GameObject> teams = GameSession.instance.teamMates;
		int count = teams.Count;
		for (int i = 0; i < count; i ++) {
			float dis = Vector3.Distance (_myTrans.position, teams [i].transform.position);
			if (dis < d) {
				d = dis;
			}
		}
		return d;
	}
	
	bool checkNeedJump ()
	{
		if (!player.ground) {
			return false;
		}
		if (_hitTrigger) {
			return false;
		}
		Vector3 _ballVel = _ballRig.velocity;
		Vector3 _horizonVel = _ballVel;
		_horizonVel.y = 0f;
		Vector3 _ownToBall = _myTrans.position - _ballTrans.position;
		_ownToBall.y = 0f;
		float _dis = _ownToBall.magnitude;
		if (_dis > 5f) {
			return false;
		}
		Vector3 dirToBall = _ownToBall;
		dirToBall.y = 0f;
		dirToBall = dirToBall.normalized;
		// dirToBall points from the ball to the player, so dotf is the ball's speed toward the
		// player and t is its time to arrive. A receding ball gives a negative t and a sideways
		// ball a huge t; the test below rejects both.
		float dotf = Vector3.Dot (_ballVel, dirToBall);
		float t = _dis / dotf;	
		float y = getBallEstimateYPoint (t);
		float _ballToPlayerY = y - _myTrans.position.y - _playerTall;
		float _y = _ballTrans.position.y - _myTrans.position.y - _playerTall;
		float _an = Vector3.Angle (_ownToBall, _horizonVel);
		// Jumps when the ball is now above head height, arrives within 0.01 to 0.35 s at 0.3 to
		// 1.2 above the head, and approaches within 45 degrees.
		if (_y > 0f && t < 0.35f && t > 0.01f && _ballToPlayerY > 0.3f && _ballToPlayerY < 1.2f && _an < 45f) {
			// Dodges instead of jumping when the ball is fast (10 or more toward the player) and
			// the shot is early (under 0.85 s and at most 12 units travelled), provided the shoe
			// buff allows.
			if( dotf >= 10f && (Time.time-_startTime < 0.85f) && ballCom.movedDis <= 12f && ShoesBuff.avoidBall ){
				setAI<AvoidBallAI>();
			}else{
				_myTrans.rotation = Quaternion.LookRotation (-dirToBall);
				var jumpba = setAI<EnemeyPlayerJumpAI> ();
				jumpba.needRotate = false;
			}
			_hitTrigger = true;
			
			return true;
		}
		return false;
	}
	
	float getBallEstimateYPoint (float t)
	{
		Vector3 spd = _ballRig.velocity;
		float g = -ballCom.realGravity;
		// Projectile height is y0 + vy·t − ½·g·t², using the ball's realGravity. For example, vy
		// 2, realGravity 10 and t 0.3 give 0.6 − 0.45 = +0.15 above the current height.
		float desty = spd.y * t + 0.5f * g * t * t;
		return _ballTrans.position.y + desty;
	}
	
	// when jump ,it will jump over, never to down
	float getJumpSpd (float t, float dis)
	{
		float g = -14f;
		float desty = (dis - 0.5f * g * t * t) / t; 
		if (desty > maxSpd * 0.7f) {
			desty = maxSpd * 0.7f;
		}
		if (desty < 2f) {
			desty = 2f;
		}
		return desty;
		
	}
	
	Vector3 getFirstBallDropPoint ()
	{
		// The drop height is body height plus 0.6 when teammates are near and minus 1 otherwise,
		// so a body height of 1.8 gives 2.4 or 0.8.
		float rad = !isEnemeyNear ? 1f : -0.6f;
		return ballCom.getDropPoint (_playerTall - rad).pos;
	}
	
	bool isEnemeyNear {
		get {
			List<GameObject> tms = GameSession.instance.teamMates;
			int cnt = tms.Count;
			// A single teammate counts as near at any distance; an empty list gives false.
			if (cnt == 1) {
				return true;
			}
			for (int i = 0; i < cnt; i ++) {
				if (Vector3.Distance (tms [i].transform.position, _myTrans.position) <= 2f) {
					return true;
				}
			}
			return false;
		}
	}
	
	void onHitBallTrigger (BallTrigger p, TouchPoint touchPoint)
	{
		if (GameSession.instance.isLose) {
			return;
		}
		if (GameSession.instance.isWin) {
			return;
		}
		if (GameSession.instance.shooted == false) {
			return;
		}
		if (GameSession.instance.isDribble) {
			return;
		}
		// Touches are ignored before the shot, while dribbling, in the first 0.4 s and before the
		// ball has moved 1.5. They are also ignored within 0.65 s of a door or keeper hit, unless
		// the ball's squared speed is below 2.
		if (Time.time - _startTime < 0.4f) {
			return;
		}
		if (ballCom.movedDis < 1.5f) {
			return;
		}
		if (Time.time - GameSession.instance.hitDoorOrKeeperTime <= 0.65f) {
			
			if (_ballRig.velocity.sqrMagnitude >= 2f) {
				return;
			}
		}
		if (_hitTrigger) return; // hitted
		// Recorded before the speed test, so a touch that is not kicked out still counts as a
		// player hit.
		GameSession.instance.hitPlayer = true;
		GameSession.instance.lastHitBallPlayer = gameObject;
		Vector3 _vel = _ballRig.velocity;
		_vel.y = 0f;
		// The speed threshold is a random 8 to 24, doubled to 16 to 48 for low or middle touches.
		// A ball slower than the threshold is handed to KickBallOutAI.
		float sqrtSpd = 8f * UnityEngine.Random.Range (1f, 3f);
		if (touchPoint == TouchPoint.LOW || touchPoint == TouchPoint.MIDDLE) {
			sqrtSpd *= 2f;
		}
		float sqrSpd2 = _vel.magnitude;
		if (sqrSpd2 < sqrtSpd) {
			// keep the dir hit
			KickBallOutAI ba = setAI<KickBallOutAI> ();
			ba.touchPoint = touchPoint;
			
			_hitTrigger = true;
		} else {
			if (touchPoint == TouchPoint.LOW) {
				Vector3 ballVel = _ballRig.velocity;
				ballVel.y = 0f;
				float mag = ballVel.sqrMagnitude;
				
				if (mag < 25f) {
					ballVel = ballVel.normalized * UnityEngine.Random.Range (5f, 10f);
					_ballRig.velocity = ballVel;
				}
			}
		}
	}
	
	void OnDestroy ()
	{
		// Removes the handlers that Start added on both the enter and stay events.
		BallTrigger[] triggers = player.triggers;
		foreach (BallTrigger p in triggers) {
			p.onHitBallHandler.Remove (onHitBallTrigger);
			p.onHitBallStayHandler.Remove (onHitBallTrigger);
		}
	}
	
}
