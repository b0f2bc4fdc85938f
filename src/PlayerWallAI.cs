/*
 * Drives a player standing in a defensive wall. Start faces the ball, subscribes to the ball
 * triggers and picks a random animation and reaction delay. After the shot and that delay, Update
 * either hands off to AvoidBallAI or may hop once; 0.3 seconds later, on landing, it schedules a
 * switch to EnemeyPlayerAI or EnemeyPlayerWallJumpedAI. A frontal ball hit about 1.1 units above
 * the player's origin can lead to PainAI, but only while the session's havePain flag is unset.
 * OnDestroy unsubscribes and restores the collider, constraints and animation.
 */
using UnityEngine;

public class PlayerWallAI : BaseAI {
    
    public bool avoidBall = false;
	/// <summary>
	/// Random wait of 0.05 to 0.15 seconds after the shot before the wall reacts.
	/// </summary>
	private float _delay;
	/// <summary>
	/// Zero means the delay has not started; the first frame after the shot stamps Time.time here.
	/// </summary>
	private float _delayStartTime = 0;
	private bool _jumped = false;// 已经跳过
	private bool _ready = false;// 准备好转换状态
	private float _startTime = 0;
	/// <summary>
	/// Set once goTarget has switched state, so a pending setPainAI then does nothing.
	/// </summary>
	private bool _aiChange = false;
	/// <summary>
	/// Limits onHitBallTrigger to the first qualifying hit.
	/// </summary>
	private bool _hitBall = false;
    // Use this for initialization
    void Start () 
	{
        transform.localRotation = Quaternion.LookRotation(_ball.transform.position - transform.position);
        BallTrigger[] triggers = GetComponent<BasePlayer>().triggers;
		foreach (BallTrigger trigger in triggers) 
		{
			trigger.onHitBallHandler.Add (onHitBallTrigger);
		}
		// 准备跳起阶段
		GetComponent<SphereCollider> ().enabled = true;
		GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		// The integer Random.Range excludes the maximum, so randomInt is 1, 2 or 3, and 3 picks a
		// stand animation.
		int randomInt = Random.Range (1, 4);
		if (randomInt == 1) 
			_ani.playAni ("wall1", false, null);
		else if(randomInt == 2)
			_ani.playAni ("wall2", false, null);
		else 
		{
			int[] randomArray = {1, 2, 4};
			// The index starts at 1, so only stand2 or stand4 can be chosen.
			_ani.playAni ("stand"+randomArray[Random.Range(1,randomArray.Length)], false, null);
		}
		GetComponent<BasePlayer>().disableAni = true;
		_delay = Random.Range (0.05f, 0.15f);
	}
	void Update()
	{
		// On the ground, spin loses 90% and velocity 20% per frame; in the air only spin decays,
		// by 5% per frame.
		if (GetComponent<APlayer> ().ground) 
		{
			GetComponent<Rigidbody> ().angularVelocity *= 0.1f;
			GetComponent<Rigidbody> ().velocity *= 0.8f;
		}
		else 
		{
			GetComponent<Rigidbody> ().angularVelocity *= 0.95f;
		}
		// Once landing has scheduled goTarget, the rest of the update is skipped.
		if (_ready)
			return;
		// 判断是否等待射门
		if (!GameSession.instance.shooted) 
		{
			return;
		}
		if (_delayStartTime == 0)
			_delayStartTime = Time.time;
		if (Time.time - _delayStartTime < _delay)
			return;
        // avoidBall takes priority over the jump sequence.
        if (avoidBall)
        {
            setAI<AvoidBallAI>();
            return;
        }
		else if (!_jumped) 
		{
			if (Random.Range (0f, 1f) < 0.5f) 
			{
				GetComponent<Rigidbody> ().velocity = Vector3.up * Random.Range (2.5f, 4.5f);
				GetComponent<Rigidbody> ().angularVelocity = Random.Range (0f, 1f) > 0.5f ? Vector3.up * Random.Range (-15f, 15f) : Vector3.zero;
				transform.position += Vector3.up * 0.1f;
				GetComponent<BasePlayer> ().disableAni = false;
            }
			// The coin flip happens once, and _jumped is set whether or not the player hopped.
			_jumped = true;
		}
		if (_startTime == 0)
			_startTime = Time.time;
		// Ground is tested only 0.3 seconds after the jump decision; until then the update returns
		// early.
		if (Time.time - _startTime < 0.3f)
			return;
        if (GetComponent<APlayer>().ground)
        {
            Invoke("goTarget", Random.Range(0.1f, 0.5f));//time of time-delay
            _ready = true;
        }
    }



	private void goTarget()
	{
		GetComponent<BasePlayer> ().canRotate = true;
		// With more than one teammate the player resumes the general enemy AI; otherwise it enters
		// the wall-jumped state.
		if (GameSession.instance.teamMates.Count > 1) 
			setAI<EnemeyPlayerAI> ();
		else
			setAI<EnemeyPlayerWallJumpedAI>();
		_aiChange = true;
	}

	void onHitBallTrigger(BallTrigger p, TouchPoint touchPoint)
	{
		if (_hitBall)
			return;
		if (GameSession.instance.isLose)
			return;
		if (GameSession.instance.isWin)
			return;
		if (!GameSession.instance.shooted)
			return;
		GameSession.instance.hitPlayer = true;
		GameSession.instance.lastHitBallPlayer = this.gameObject;
		// Example: player at y=0 and ball at y=1.3 give ballY=0.2, inside the ±0.3 band.
		float ballY = _ball.transform.position.y - (transform.position.y + 1.1f);
		Vector3 dir = _ball.transform.position - transform.position;
        if (Mathf.Abs(ballY) < 0.3f && !GameSession.instance.havePain)
        {
            // A dot product above 0.5 means the ball lies within about 60 degrees of the player's
            // forward.
            if (Vector3.Dot(dir.normalized, transform.forward) > 0.5f)
            {
                  // setPainAI runs 0.05 seconds later and checks its conditions again at that
                  // point.
                  Invoke("setPainAI", 0.05f);
            }
            
        }
			
		_hitBall = true;
	}

    void setPainAI()
    {
        // Requires the ball to move toward negative z, no pain yet this session, no goTarget
        // switch already made, and a grounded player.
        if (_ball.GetComponent<Rigidbody>().velocity.z < 0 && !GameSession.instance.havePain && !_aiChange && this.GetComponent<APlayer>().ground)
        {
            this.GetComponent<BasePlayer>().disableAni = true;//due to continuity
            setAI<PainAI>();
            GameSession.instance.havePain = true;
        }
    }

	void OnDestroy()
	{
		BallTrigger[] triggers = GetComponent<BasePlayer>().triggers;
		foreach (BallTrigger trigger in triggers) 
		{
			trigger.onHitBallHandler.Remove (onHitBallTrigger);
		}
		GetComponent<SphereCollider> ().enabled = false;
		// Freezes all rotation again; Start left Y rotation free.
		GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;
        GetComponent<BasePlayer>().disableAni = false;
    }
}
