/*
 * Chooses the player's animation from its physics state and plays one-off clips for game events.
 * Each LateUpdate, unless disableAni is set, the velocity and the ground flag pick run, stand or
 * jump. Event methods play a clip and set disableAni, so that per-frame choice stops overriding
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BasePlayer : APlayer {

	private Transform _myTrans;
	public BallTrigger[] triggers;
	GameObject _triggersObj;
	Rigidbody _playerRig;

	public bool keepAlert;
	bool _running;
	private Coroutine _cor;
	private Coroutine checkRunAniEndCor;
	private bool _playingRunninAni;

	public int standDex = 1;

	protected override void Awake() {
		base.Awake();
		// This needs a child named "triggers"; without it, Find returns null and this line throws.
		_triggersObj = transform.Find("triggers").gameObject;
		triggers = _triggersObj.GetComponentsInChildren<BallTrigger>();

		_myTrans = transform;
	}

	public override bool isFriend {
		get { 
			return _isFriend;
		}
		set {
			_isFriend = value;
			// Puts the object on the "friend" or "enemey" layer, so anything that filters by layer
			// can tell the two sides apart.
			gameObject.layer = value? LayerMask.NameToLayer("friend") : LayerMask.NameToLayer("enemey");
		}
	}

	protected override void Start() {
		base.Start();

		// Freezing every rotation axis keeps collisions from tipping the player over, so facing
		// changes only through code.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

		// 播放随机站立
		standDex = Random.Range(1, 5);

		_playerRig = GetComponent<Rigidbody>();

	}
	public void toogleBallTriggers(bool value) {
		_triggersObj.gameObject.SetActive(value);
	}

	Vector3 _lastPos;
	void LateUpdate() {
		// 对动作进行更新 
		if(!disableAni) {
			// 要在这里根据速度方向 设置动作
			Vector3 vel = _playerRig.velocity;
			_lastPos = _myTrans.position;
			// For example, on the ground a speed of 1.5 runs and 1.0 stands; in the air, only an
			// upward speed above 1 plays jump.
			if(ground) {
				if(vel.magnitude > 1.2f) {
					run();
				}
				else {
					stand();
				}
			}
			else {
				if(vel.y > 1) {
					jump();
				}
			}
			
			
		}
		else {
			// Clearing the flag here lets the next run() play its clip again once animation is
			// turned back on.
			_running = false;
		}
	}
	public virtual void run() {
		if(_running) { // 已经在跑啦
			return;
		}
		_running = true;

		// checkRunAniEnd clears this flag 0.15 s after each run start; a repeated start stops the
		// old timer first.
		if(!_playingRunninAni) {
			_ani.playAni("run", true);
		}
		

		if(checkRunAniEndCor != null) {
			StopCoroutine(checkRunAniEndCor);
		}
		checkRunAniEndCor = StartCoroutine(checkRunAniEnd());
	}
	IEnumerator checkRunAniEnd() {
		yield return new WaitForSeconds(0.15f);
		_playingRunninAni = false;
	}


	// 只有攻方 球员比较 fast 不循环播放跑动的动作 制造面部表情变换
	public void goalRun() {

		if(_running) { // 已经在跑啦
			return;
		}
		_ani.playAni("goal", true);

		_running = true;
	}

	public virtual void stand() {
		if(keepAlert) {
			alert();
		}
		else {
			_ani.playAni("stand" + standDex, loop: false);
		}

		_running = false;
	}
	public virtual void alert() {
		_ani.playAni("alert", loop: false);
		_running = false;
	}

	public void getup() {
		_ani.playAni("getup", loop: false);
		_running = false;
	}

	public virtual void jump() {

		_ani.playAni("jump", loop: false);

		_running = false;
	}

	public void stopBall(TouchPoint p, Quaternion q) {
		
		if(_ani == null) {
			return;
		}
			
		if(p == TouchPoint.LOW) {
			_ani.playAni("stopBall_low", loop: false);
		}
		else if(p == TouchPoint.MIDDLE) {
			_ani.playAni("stopBall_middle", loop: false);
		}
		else if(p == TouchPoint.HIGH) {
			_ani.playAni("stopBall_tall", loop: false);
			transform.rotation = q;
		}
		else if(p == TouchPoint.TOP) {

			_ani.playAni("stopBall_top", loop: false);
			transform.rotation = q;
		}

		// Set after the clip so that LateUpdate no longer replaces it with run or stand; with no
		// animator, the method returns before reaching this line.
		disableAni = true;
	}
	public void sad() {
		canRotate = false;
		_ani.playAni("sad", loop: false);
		disableAni = true;
	}
	public void slide() {
		canRotate = false;
		_ani.playAni("kneeSlide", loop: false);
		disableAni = true;
	}
	public void disapoint() {
		if(disableAni) {
			return;
		}
		canRotate = false;
		float r = Random.Range(1f, 0f);
		// Below 0.25 the player falls back to stand(); otherwise friends pick clip 1 to 4 and
		// others 1 to 6, because the integer maximum is excluded.
		if(r >= 0.25F) {
			int dex = Random.Range(1, 7);
			if(this.isFriend) {
				dex = Random.Range (1, 5);
			}
			_ani.playAni("disapoint" + dex, loop: false);
		}
		else {
			stand();
		}
		disableAni = true;
	}
	public void walk() {
		_ani.playAni("walk", true);
		disableAni = true;
	}
	public void happy() {
		canRotate = false;
		_ani.playAni("happy", true);
		disableAni = true;
	}
	public void selfGoal() {
		canRotate = false;
		_ani.playAni("selfgoal", loop: false);
		disableAni = true;
	}
	public void noGoal() {
		canRotate = false;
		_ani.playAni("nogoal", loop: false);
		disableAni = true;
	}
	
}
