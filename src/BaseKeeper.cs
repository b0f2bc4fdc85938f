/*
 * Goalkeeper body that picks a stand or run animation after each frame and damps its motion while
 * lying on the ground. Start freezes physics rotation about X and Z, then plays stand once.
 */
using UnityEngine;

public class BaseKeeper : APlayer
{
	Rigidbody _playerRig;
	int _standFrame;

	protected override void Start()
	{
		base.Start();
		_isFriend = false;
		_playerRig = GetComponent<Rigidbody>();
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

		stand();

	}

	public void stand()
	{
		_ani.playAni("stand");
		_standFrame++;
	}

	public void run()
	{
		_ani.playAni("run", true);
		_standFrame = 0;
	}

	public void layDown()
	{
		_ani.playAni("laydown");
	}

	protected override void OnCollisionEnter(Collision collision)
	{
		base.OnCollisionEnter(collision);
		foreach (ContactPoint point in collision.contacts) {
			if (point.otherCollider.gameObject.layer == groundLayer) {
				dontBounceKeeper();
				break;
			}
		}

	}

	void OnCollisionStay(Collision collisionInfo)
	{
		foreach (ContactPoint point in collisionInfo.contacts) {
			if (point.otherCollider.gameObject.layer == groundLayer) {
				dontBounceKeeper();
				break;
			}
		}


	}

	/// <summary>
	/// When the keeper's up axis is at least 88 degrees from world up, meaning it is lying down,
	/// each ground-contact callback keeps 90% of its spin and halves its speed, so it settles
	/// instead of bouncing.
	/// </summary>
	void dontBounceKeeper()
	{
		float a = Vector3.Angle(Vector3.up, this.transform.up);
		if (Mathf.Abs(a) >= 88) {
			_playerRig.angularVelocity *= 0.9f;
			_playerRig.velocity *= 0.5f;
		}
	}

	void LateUpdate()
	{
		if (!disableAni) {
			Vector3 v3 = _playerRig.velocity;
			// _standFrame counts stand calls since the last run. For counts 1 to 5, run is held
			// back even above speed 1.2: after Start sets it to 1, run can first be chosen at 6. A
			// count of 0, as after disableAni, allows run at once.
			bool justStand = _standFrame > 0 && _standFrame <= 5;
			if (ground && v3.magnitude > 1.2f && !justStand) {
				run();
			} else if (ground) {
				stand();
			}
		} else {
			_standFrame = 0;
		}
	}
}
