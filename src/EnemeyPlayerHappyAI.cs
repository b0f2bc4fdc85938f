/*
 * Post-play reaction for an opposing player. A coroutine polls every frame until the player is
 * grounded and nearly still, then picks one reaction once, checked in order: ask for the ball if
 * this player hit it last, applaud and turn toward the keeper, walk away, celebrate, or stand
 * idle. Update damps horizontal velocity by 2% per frame and turns the body toward its motion. The
 * walk coroutine re-imposes its own velocity on every following frame, and collisions turn that
 * walk direction.
 */
using UnityEngine;
using System.Collections;

public class EnemeyPlayerHappyAI : BaseAI
{
	private Vector3 _walkDir;
	// Use this for initialization
	void Start ()
	{
		StartCoroutine (checkReady ());
	}
	
	IEnumerator checkReady ()
	{
		while (true) {
			yield return null;
			if (isReady ()) {
				onReady ();
				break;
			}
		}
	}
	
	void onReady ()
	{
		if (GameSession.instance.lastHitBallPlayer == gameObject) {
			_ani.playAni ("askBall", false, () => {
				// Random.Range with ints excludes the upper bound, so this picks stand1 to stand4.
				_ani.playAni ("stand" + Random.Range (1, 5), false);
			});
		} else if (needApplause ()) {
			_ani.playAni ("applause", true);
			StartCoroutine (rotateToKeeper ());
			// This session flag lets only one player applaud.
			GameSession.instance.applause = true;
		} else if (Random.Range (0f, 1f) < 0.2f || (transform.position.z >= GameConfig.doorPos.z || tooCloseToKeeper ())) {
			StartCoroutine (walk ());
		} else if (Random.Range (0f, 1f) < 0.3f) {
			_ani.playAni ("celebrate", false);
			Invoke ("resetAni", 1f);
		} else if (Random.Range (0f, 1f) < 0.3f) {
			_ani.playAni ("stand_relaxy", false);
		} else {
			_ani.playAni ("stand" + Random.Range (1, 5), false);
		}
		GetComponent<BasePlayer> ().disableAni = true;
	}
	
	bool tooCloseToKeeper ()
	{
		GameObject keepr = GameObject.FindGameObjectWithTag ("keeper");
		if (keepr == null) {
			return false;
		}
		float dis = Vector3.Distance (keepr.transform.position, transform.position);
		return dis <= 1.5f;
	}
	
	bool needApplause ()
	{
		if (GameSession.instance.applause) {
			return false;
		}
		GameObject keepr = GameObject.FindGameObjectWithTag ("keeper");
		if (keepr == null) {
			return false;
		}
		float dis = Vector3.Distance (keepr.transform.position, transform.position);
		// Only after a keeper hit, and only from 1.5 to 8 units away.
		if (keepr != null && GameSession.instance.hitKeeper && dis < 8f && dis > 1.5f) {
			return true;
		}
		return false;
	}
	
	IEnumerator rotateToKeeper ()
	{
		GameObject keepr = GameObject.FindGameObjectWithTag ("keeper");
		if (keepr == null) {
			yield break;
		}
		// Loops every frame with no exit, turning at up to 2000 degrees per second.
		while (true) {
			Vector3 moveDir = keepr.transform.position - transform.position;
			moveDir.y = 0f;
			transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation (moveDir), Time.deltaTime * 2000f);
			yield return null;
		}
	}
	
	void resetAni ()
	{
		GetComponent<BasePlayer> ().stand ();
	}
	
	IEnumerator walk ()
	{
		// x is random within ±5 while z is fixed at -1, so the path always has a -z part. For
		// example, x 0 walks straight along -z at 2 units per second.
		_walkDir = new Vector3 (Random.Range (-5f, 5f), 0f, -1f).normalized;
		GetComponent<BasePlayer> ().walk ();
		while (true) {
			yield return null;
			GetComponent<Rigidbody> ().velocity = _walkDir * 2f;
			GetComponent<BasePlayer> ().disableAni = true;
		}
	}
	
	void Update ()
	{
		Vector3 vel = GetComponent<Rigidbody> ().velocity;
		if (vel.sqrMagnitude > 0.1f) {
			adjustMoveRotation ();
		}
		// The damping is applied per frame, so the slowdown depends on the frame rate.
		vel.x *= 0.98f;
		vel.z *= 0.98f;
		
		GetComponent<Rigidbody> ().velocity = vel;
	}
	
	bool isReady ()
	{
		// Ready means grounded and moving slower than about 0.55 (0.3 squared).
		if (GetComponent<APlayer> ().ground == false) {
			return false;
		}
		if (GetComponent<Rigidbody> ().velocity.sqrMagnitude > 0.3f) {
			return false;
		}
		return true;
	}
	
	void adjustMoveRotation ()
	{
		Vector3 _move = GetComponent<Rigidbody> ().velocity;
		_move.y = 0f;
		transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation (_move), Time.deltaTime * 500f);
	}
	
	protected virtual void OnCollisionEnter (Collision collision)
	{
		// turn angle each
		foreach (ContactPoint p in collision.contacts) {
			// Reverses the walk direction and turns it 90 degrees either way, which makes it
			// perpendicular to the old path. The break applies this once per collision.
			_walkDir = Quaternion.Euler(0f, Random.Range(0f, 1f)>0.5f ? 90f : -90f, 0f) * -_walkDir;
			break;
		}
	}
}
