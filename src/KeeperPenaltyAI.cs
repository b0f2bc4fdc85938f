/*
 * Stands the keeper in front of the goal facing the ball for a penalty, and on the shot either
 * dives to a random side or hands over to KeeperAI with reactMultipiler set to 0.
 */
using UnityEngine;

public class KeeperPenaltyAI : BaseAI {
	public float maxMoveSpd = 4f;
	public float maxJumpSpd = 6f;
	protected override void Awake()
	{
		base.Awake();
		// These overwrite any inspector values before init runs.
		maxMoveSpd = 5;
		maxJumpSpd = 6;
		init();
	}
	void init()
	{
		// Puts the keeper on the goal's x, 1.5 units toward negative z from the goal.
		transform.position = new Vector3(_door.transform.position.x, transform.position.y,
                                         _door.transform.position.z - 1.5f);
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
	}
	void Start()
	{
		transform.rotation = Quaternion.LookRotation(_ball.transform.position - transform.position);
	}
	void Update()
	{
		if(GameSession.instance.shooted)
		{
			// With maxJumpSpd 6 this gives a sideways speed between 4.05 and 5.85.
			var vel = Random.Range(0.45f, 0.65f) * maxJumpSpd * 1.5f;
			float dir = Random.Range(0f, 1) > 0.5f? 1 : -1;
			var r = Random.Range(0f, 1f);
			// On a dive, rotation about Z is unlocked so the keeper can roll, and the spin's sign
			// follows the dive side so the body tips toward it.
			if(r > 0.5f)
			{
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				transform.GetComponent<Rigidbody>().velocity = new Vector3(vel * dir, Random.Range(1f, 2f) * 1f, 0);
				transform.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 0, -1 * Random.Range(3.5f, 5f) * dir);
				this.setAI<KeeperFlyLowAI>();
			}
			else
			{
				var ai = this.setAI<KeeperAI>();
				ai.reactMultipiler = 0f;

			}
		}
	}
}
