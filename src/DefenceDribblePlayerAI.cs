/*
 * Makes a defender move alongside the ball carrier during a dribble. Each Update checks, in order,
 * for a pause, the end of the game and nearness to the goal. Each check that hits swaps in another
 * AI through setAI and skips chasing for that frame.
 */
using UnityEngine;

/// <summary>
/// 守方盘带球 跟随持球人
/// </summary>
public class DefenceDribblePlayerAI : BaseAI
{

	Ball ballCom;
	Rigidbody _rig;
	Transform _ballTrans;
    Transform _myTrans;
    Transform _doorTrans;
    float _playerTall;

    BasePlayer player;
    Rigidbody _ballRig;
	LevelData levelData;
	PlayerMove moveComp;

	float maxSpd = 3;

	void Start() {
		moveComp = GetComponent<PlayerMove>();
		moveComp.rotateSpd = 25;
        _myTrans = transform;
        _doorTrans = _door.transform;
		_ballTrans = _ball.transform;
		_ballRig = _ball.GetComponent<Rigidbody>();
		player = GetComponent<BasePlayer>();

		_playerTall = GetComponent<Collider>().bounds.size.y;

		maxSpd = player.maxSpd;

		// Clearing disableAni lets BasePlayer's LateUpdate choose run or stand from the velocity
		// this movement produces.
		player.disableAni = false;

		_rig = GetComponent<Rigidbody>();
	}
    

	protected void Update() {
		if(checkIsGamePaused()) return;
		if(checkIsGameEnd()) return;
		if(checkToCloseDoor()) return;
		chasePlayer();
    }

	bool checkToCloseDoor() {
		// Once the defender is within 5 units of the goal on z, control passes to EnemeyPlayerAI.
		if(_myTrans.position.z > GameConfig.doorPos.z - 5) {
			setAI<EnemeyPlayerAI>();
			return true;
		}

		return false;
	}

	// 检查游戏是否暂停了
	bool checkIsGamePaused() {
		if(!GameSession.instance.shooted) {
			setAI<EnemeyPlayerWaitAI>();
			return true;
		}
		return false;
	}

	// 检查游戏是否结束
	// 设置球员进入欢呼动作
	bool checkIsGameEnd() {
		
		if(GameSession.instance.isWin) {
			setAI<EnemeyPlayerSadAI>();
			return true;
		}
		if(GameSession.instance.isLose || GameSession.instance.holded) {
			setAI<EnemeyPlayerHappyAI>();
			return true;
		}
		return false;
	}

	void chasePlayer() {
		if(GameSession.instance.HoldingBallTeamMate == null) {
			return;
		}

		Transform ballPlayer = GameSession.instance.HoldingBallTeamMate.transform;

		Vector3 hp = ballPlayer.forward;
		hp = hp.normalized;

		// The heading turns only part of the way toward the carrier's facing each frame; at 60 fps
		// the factor is 0.05. The target then sits 1.5 units ahead along that heading, so the
		// defender runs alongside the carrier rather than straight at them.
		hp = Vector3.Lerp(_myTrans.forward, hp, Time.deltaTime * 3);

		Vector3 tp = hp.normalized * 1.5f + _myTrans.position;
		moveComp.moveUpdate(tp, maxSpd, 0, ArriveMoveEnum.IMMDIATELY_STOP, false);
	}
}
