/*
 * Runs the keeper after a dive until the keeper has landed and can hand control back. Start
 * schedules a delayed switch to the fly2 animation, subscribes onHitBall to every child
 * BallTrigger and caches components in init. Each Update first runs saveCurrentState, which
 * freezes the rigidbody until the shot is taken and then restores its motion. It then waits for
 * isCompleteDown and handles the landing only once. An upright keeper goes straight to KeeperAI
 * through onGetup, while a tilted one is reset after a delay and may play a get-up animation
 * first.
 */
using UnityEngine;

public class KeeperFlyAI : BaseAI {
	protected float _startTime;
	Transform _centerTrans;
	protected Rigidbody _rig;
	protected Quaternion orgRoration;
	protected bool _isFlyDown = false;
	/// <summary>
	/// True while velocities are stored and the body is kinematic, so the state is captured once
	/// and restored once.
	/// </summary>
	bool _saved = false;
	Vector3 _savedVel;
	Vector3 _savedAngleVel;
	protected bool _hitBall = false;
    protected virtual void Start()
    {
        // After 0.1s fly2 plays only if the keeper is tilted, has non-default constraints, or is
        // off the ground.
        Invoke("onFly1End", 0.1f);
        orgRoration = Quaternion.LookRotation(Vector3.back);
		listenHitBall();
		init();
	}
	void onFly1End()
	{
		if((isFlyed) || (GetComponent<BaseKeeper>() != null && !GetComponent<BaseKeeper>().ground))
			_ani.playAni("fly2");
	}
	protected virtual void init()
	{
		_startTime = Time.time;
		_centerTrans = transform.Find("center");
		_rig = GetComponent<Rigidbody>();
		GetComponent<APlayer>().disableAni = true;
	}

	protected void listenHitBall()
	{
		BallTrigger[] triggers = GetComponentsInChildren<BallTrigger>();
		for(int i = 0; i < triggers.Length; i++)
		{
			triggers[i].onHitBallHandler.Add(onHitBall);
		}
	}
	void saveCurrentState()
	{
		// Before the shot the motion is stored and the body made kinematic; once shooted turns
		// true, the stored velocities are put back so the dive resumes where it paused.
		if(!GameSession.instance.shooted && !_saved)
		{
			_savedVel = _rig.velocity;
			_savedAngleVel = _rig.angularVelocity;
			_rig.isKinematic = true;
			_saved = true;
		}
		else if(_saved && GameSession.instance.shooted)
		{
			_rig.isKinematic = false;
			_rig.angularVelocity = _savedAngleVel;
			_rig.velocity = _savedVel;
			_saved = false;
		}
	}
	protected virtual void Update()
	{
		saveCurrentState();
		if(!GameSession.instance.shooted)
			return;
		if(_isFlyDown)
			return;
		if(!isCompleteDown)
			return;
		// Set before branching so the landing is handled a single time for this AI.
		_isFlyDown = true;
		// A dot product above 0.95 means the up axis is within about 18 degrees of vertical.
		if(Vector3.Dot(Vector3.up, transform.up) > 0.95f)
		{
			onGetup();
		}
		else
		{
			// A keeper that has flown lies longer (0.4s) than one that has not (0.1s).
			if(isFlyed)
				delayTo(reset, 0.4f);
			else
				delayTo(reset, 0.1f);
		}
	}
	void reset()
	{
		var pos = transform.position;
		pos.y = 0;
		transform.position = pos;
		GetComponent<BaseKeeper>().disableAni = true;
		if(isFlyed)
		{
			GetComponent<Collider>().enabled = true;
			GetComponentInChildren<SimpleShadow>().enabled = false;
			// The shadow stays off during the get-up animation, and onGetup turns it back on when
			// that animation ends.
			_ani.playAni(getUpAni(), false, onGetup);
		}
		else
		{
			onGetup();
		}
		_rig.angularVelocity = Vector3.zero;
		// Spin is cleared and the keeper faces Vector3.back again, which is the rotation stored in
		// Start.
		transform.rotation = orgRoration;
	}
	protected virtual string getUpAni()
	{
		return "getup";
	}
	void onGetup()
	{
		GetComponentInChildren<SimpleShadow>().enabled = true;
		_ani.playAni("stand");
		GetComponent<BaseKeeper>().disableAni = false;
		var ai = this.setAI<KeeperAI>();
		ai.reactMultipiler = 0.1f;
	}
	bool isFlyed
	{
		get
		{
			// Counts as flown when the body is not upright or its constraints differ from freezing
			// X and Z rotation only, e.g. after KeeperPenaltyAI switches to freezing X and Y.
			return transform.up != Vector3.up || _rig.constraints != (RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ);
		}
	}
	protected virtual bool isCompleteDown
	{
		get
		{
			// Either slow linear or slow angular motion lets the check go on, but the keeper must
			// be grounded. An upright keeper passes once spin is under 0.01, no upward speed
			// remains and 0.35s have elapsed. Otherwise a flown keeper still tilted under 88
			// degrees is treated as not down.
			if(_rig.velocity.sqrMagnitude < 0.1f || _rig.angularVelocity.sqrMagnitude < 0.1f)
			{
				var isOnGround = GetComponent<APlayer>().ground;

				if(!isOnGround)
					return false;
				if(Vector3.Dot(Vector3.up, transform.up) > 0.95f && isOnGround)
				{
					if(_rig.angularVelocity.magnitude < 0.01f && _rig.velocity.y <= 0.01f && Time.time - _startTime > 0.35f)
						return true;
				}
				if(isFlyed)
				{
					var angle = Vector3.Angle(Vector3.up, transform.up);
					
					if(Mathf.Abs(angle) < 88)
					{
						return false;
					}

				}

				return true;
			}
			return false;
		}
	}
	protected virtual void onHitBall(BallTrigger trigger, TouchPoint touchPoint)
	{
		float vel = _ball.GetComponent<Rigidbody>().velocity.magnitude;
		// Touches after the ball hit the goal are ignored for a flown keeper, and only the first
		// touch sets _hitBall.
		if(GameSession.instance.hitDoor && isFlyed)
			return;
		if(_hitBall)
			return;
		_hitBall = true;
	}
	private void OnDestroy()
	{
		// Removing the handlers keeps triggers from calling into a destroyed component.
		removeHitBallHandler();
	}
	void removeHitBallHandler()
	{
		BallTrigger[] triggers = GetComponentsInChildren<BallTrigger>();
		for(int i = 0; i < triggers.Length; i++)
		{
			triggers[i].onHitBallHandler.Remove(onHitBall);
		}
	}
}
