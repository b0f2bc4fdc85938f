/*
 * Picks one final reaction for an enemy player once it has landed and slowed down. Start moves it
 * to the "onlyCollideGround" layer and decides whether it may walk. On the first ready frame,
 * Update chooses one of three reactions: the self-goal reaction if this player last hit the ball,
 * disappointment, or an endless walk in a random direction with negative z. Throughout, the player
 * keeps turning toward its ground motion.
 */
using UnityEngine;
using System.Collections;

public class EnemeyPlayerSadAI : BaseAI
{
	bool _isBadGuy;
	bool _needWalk;
	Vector3 _walkDir;
	bool _isReady;

	bool _needUpdate = true;

	// Use this for initialization
	void Start ()
    {
		_isBadGuy = GameSession.instance.lastHitBallPlayer == gameObject;
		// This gives about a 40% chance of walking away instead of standing disappointed.
		_needWalk = UnityEngine.Random.Range (0f, 1f) > 0.6f;

		gameObject.layer = LayerMask.NameToLayer ("onlyCollideGround");
    }
    void Update()
    {
		adjustMoveRotation ();

		if (!isReady ())
			return;

		if (!_needUpdate)
			return;

		var vel = GetComponent<Rigidbody> ().velocity;
		vel.x *= 0.98f;
		vel.z *= 0.98f;
		GetComponent<Rigidbody> ().velocity = vel;

		if (_isBadGuy) {// 可能失球者是自己
			vel.x *= 0;
			vel.z *= 0;
			GetComponent<BasePlayer> ().selfGoal ();
			_needUpdate = false;

			AchievementUtil.unlock ("YOUR_ACHIEVEMENT_ID");

			return;

		} else if (!_needWalk) {
			vel.x *= 0;
			vel.z *= 0;
			GetComponent<BasePlayer> ().disapoint ();
			_needUpdate = false;
			return;
		} else if (_needWalk) {
			_walkDir = new Vector3 (Random.Range (-10f, 10f), 0, -1f).normalized;
			GetComponent<BasePlayer> ().walk ();
			_needUpdate=false;

			StartCoroutine (walk ());
			return;
		}
	}
	IEnumerator walk()
	{
		GetComponent<BasePlayer> ().disableAni = true;

		while (true) {
			GetComponent<Rigidbody> ().velocity = _walkDir * 1.5f;
			adjustMoveRotation ();
			yield return null;
		}
	}
	bool isReady()
	{
		if (!GetComponent<APlayer> ().ground)
			return false;
		// Once ready has been reported, later calls only need ground contact, and speed no longer
		// matters.
		if (GetComponent<Rigidbody> ().velocity.sqrMagnitude > 0.8 && !_isReady)
			return false;
		_isReady = true;

		return true;
	}
	void adjustMoveRotation()
	{
		// 用于移动时的旋转
		Vector3 dis =  GetComponent<Rigidbody>().velocity;
		dis.y = 0;
		if(dis !=Vector3.zero && GetComponent<APlayer>().ground)
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(dis), Time.deltaTime * 6);
	}
	protected virtual void OnCollisionEnter(Collision collision)
	{
		foreach (ContactPoint contactPoint in collision.contacts)
		{
			// Only the first contact is used, and the walk direction turns to a random
			// perpendicular, to one side or the other.
			_walkDir = Quaternion.Euler (0, Random.Range (0f, 1f) > 0.5f ? 90f : -90f, 0) * -_walkDir;
			break;
		}
	}
}
