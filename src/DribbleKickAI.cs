using UnityEngine;
using System.Collections;

public class DribbleKickAI : ShootAI
{
	private GameObject fakeBall;
	private Vector3 _targetPos;
	private Vector3 _startPos;
	/// <summary>
	/// Shared by runToBall and the fake ball's time, so the player and the fake ball finish
	/// together.
	/// </summary>
	private float duration = 0.9f;
	private Vector3 shootDir = new Vector3(0, 0, -1);

	public DribbleKickAI()
	{
	}

	protected override void Start()
	{
		base.Start();
		isRunning = true;
		GameSession.instance.lastHitBallPlayer = gameObject;
		GameSession.instance.HoldingBallTeamMate = gameObject;
		GameSession.instance.isDribble = true;
		GameSession.instance.lastAction = 3;
		// Flattened vector from the door toward the ball.
		shootDir = -(_door.transform.position - _ball.transform.position);
		shootDir.y = 0;
		// Must run before StartCoroutine, since the coroutine's first step runs at once and lerps
		// between the positions set here.
		initPlayerPos();
		GameSession.instance.isFirstBallReady = false;
		StartCoroutine(runToBall());
		initFakeBall();
		_ani.playAni("slow_run", true);
		GetComponent<BasePlayer>().disableAni = true;
	}

	private void initFakeBall()
	{
		GameObject prefab = Resources.Load<GameObject>("prefabs/FakeDribblingBall");
		fakeBall = GameObject.Instantiate(prefab);
		fakeBall.GetComponent<FakeDribblingBall>().targetPos = _ball.transform.position;
		fakeBall.GetComponent<FakeDribblingBall>().time = duration;
		fakeBall.GetComponent<FakeDribblingBall>().updateRealBallPos = true;
		var pos = transform.position;
		// The fake ball starts at the player's ground position, at a random height from 0 to 0.7.
		pos.y = Random.Range(0f, 0.7f);
		fakeBall.transform.position = pos;
	}

	private IEnumerator runToBall()
	{
		var time = Time.time;
		var needBreak = false;
		while (true)
		{
			// Elapsed time as a fraction of duration; for example 0.45 s gives 0.5, which puts the
			// player halfway. Clamping at 1 makes the last frame land exactly on _targetPos before
			// OnReachBall runs.
			var progress = (Time.time - time) / duration;
			if (progress >= 1)
			{
				progress = 1;
				needBreak = true;
			}
			transform.position = Vector3.Lerp(_startPos, _targetPos, progress);

			if (needBreak)
			{
				OnReachBall();
				yield break;
			}
			yield return null;
		}
	}

	private void OnReachBall()
	{
		_ani.playAni("dribble");
		GameSession.instance.isFirstBallReady = true;
		if (GameSession.instance != null)
		{
			GameSession.instance.isDribble = false;
		}
	}

	/// <summary>
	/// Left empty, so this AI does no ball placement of its own at this step.
	/// </summary>
	protected override void setBallPos()
	{

	}

	protected override bool needHeelShoot
	{
		get
		{
			// A heel shot needs a low or middle touch, a ball no higher than 0.65, and a facing at
			// least 150 degrees from the shot direction, which means kicking roughly backwards.
			if (touchPoint != TouchPoint.LOW && touchPoint != TouchPoint.MIDDLE)
			{
				return false;
			}
			if (_ball.transform.position.y > 0.65f)
			{
				return false;
			}
			var rAngle = Vector3.Angle(transform.forward, GameSession.instance.shootDir.normalized);
			return rAngle >= 150;
		}
	}

	protected override string getShootAniName()
	{
		if (needHeelShoot)
		{
			return "shoot_heel";
		}
		if (isCurveShoot)
		{
			return "shoot_free";
		}
		return "shoot_low";
	}

	protected override bool isCurveShoot
	{
		get
		{
			// Curve needs a touch offset of at least 0.4 either side, more than 30% power, and a
			// touch side opposite the shot's side relative to the player's right. For example, x =
			// 0.5 with a shot to the right gives a positive product, so there is no curve.
			return Mathf.Abs(GameSession.instance.touchPoint.x) >= 0.4f
			       && GameSession.instance.powerPercent > 0.3f
			       && GameSession.instance.touchPoint.x * Vector3.Dot(GameSession.instance.shootDir, transform.right) < 0f;
		}
	}

	private void initPlayerPos()
	{
		// The approach direction is Vector3.back turned by 45±38 degrees (7 to 83), mirrored for
		// the other side. The dribble child's X scale is flipped to match.
		var isRight = _ball.transform.position.x < _door.transform.position.x;
		Vector3 dir;
		if (isRight)
		{
			dir = Quaternion.Euler(new Vector3(0, 45 + Random.Range(-38, 38f), 0)) * Vector3.back;
			transform.Find("body/dribble").localScale = new Vector3(-1, 1, 1);
		}
		else
		{
			dir = Quaternion.Euler(new Vector3(0, -45 + Random.Range(-38, 38f), 0)) * Vector3.back;
			transform.Find("body/dribble").localScale = new Vector3(1, 1, 1);
		}
		// Target and start lie on the same line through the ball, 0.65 and 4 units out, both on
		// the ground.
		_targetPos = _ball.transform.position + dir * 0.65f;
		_targetPos.y = 0;
		var start = _ball.transform.position + dir * 4f;
		start.y = 0;
		_startPos = start;
		// If the start point comes within 0.2 of the ±34 limits around doorPos.x, the approach
		// falls back to straight from behind.
		if (start.x >= 34f + GameConfig.doorPos.x - 0.2f
		    || start.x <= GameConfig.doorPos.x - 34f + 0.2f)
		{
			dir = Vector3.back;
			_targetPos = _ball.transform.position + dir * 0.65f;
			_targetPos.y = 0;
			_startPos = _ball.transform.position + dir * 4f;
		}
		transform.position = _startPos;
		// Faces along -dir, toward the ball.
		transform.rotation = Quaternion.LookRotation(-dir);
	}

	public override void shoot()
	{
		GetComponent<Rigidbody>().isKinematic = false;
		GameSession.instance.lastHitBallPlayer = gameObject;
		_shooting = true;
		base.shoot();
		// The animation name is checked after base.shoot. Every shot except the heel shot adds a 3
		// units/s push along the shot direction.
		if (_shootAniName != "shoot_heel")
		{
			GetComponent<Rigidbody>().velocity = GameSession.instance.shootDir.normalized * 3;
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
