/*
 * Handles a vertical jump by replacing the fly AI's Start, so no delayed fly2 switch happens. It
 * picks jumpUp when the upward speed is below 3, else fly2, and returns to KeeperAI once grounded
 * after 0.1s. The first touch at LOW, MIDDLE or HIGH plays fly1 and hands over to KeeperHoldBallAI
 * with that hold point.
 */
using UnityEngine;

public class KeeperJumpUpAI : KeeperFlyAI {
    protected override void Start()
    {
		_startTime = Time.time;
		var max = 6f;
		if(GetComponent<Rigidbody>().velocity.y < max * 0.5f)
			_ani.playAni("jumpUp");
		else
			_ani.playAni("fly2");
		listenHitBall();
		init();
	}
	protected override void Update()
	{
		if(Time.time - _startTime > 0.1f && GetComponent<BaseKeeper>().ground)
		{
			this.setAI<KeeperAI>();
		}
	}
	protected override void onHitBall(BallTrigger trigger, TouchPoint touchPoint)
	{
		if(_hitBall)
			return;
		_hitBall = true;
		if(touchPoint == TouchPoint.LOW || touchPoint == TouchPoint.MIDDLE || touchPoint == TouchPoint.HIGH)
		{
			_ani.playAni("fly1");
			var ai = this.setAI<KeeperHoldBallAI>();
			ai.holdPoint = touchPoint;
		}
	}
}
