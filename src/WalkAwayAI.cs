/*
 * Makes a player walk at 2 units per second in a random, mostly sideways direction, turning toward
 * its motion and reversing on each collision. Movement starts only once the player is grounded and
 * has slowed down.
 */
using UnityEngine;

internal class WalkAwayAI : BaseAI
{
	private Vector3 _walkDir;

	private bool _isReady;

	public WalkAwayAI()
		: base()
	{
	}

	private void Start()
	{
		// x is drawn from -10 to 10 with z fixed at -1, then normalized; for example, x=3 gives
		// about (0.95, 0, -0.32).
		this._walkDir = new Vector3(UnityEngine.Random.Range(-10f, 10f), 0f, -1f).normalized;
		base.GetComponent<BasePlayer>().walk();
	}

	private bool isReady()
	{
		if (!base.GetComponent<APlayer>().ground)
		{
			return false;
		}
		// The first grounded frame with speed below about 0.7 latches _isReady; after that, only
		// ground contact is needed.
		if (base.GetComponent<Rigidbody>().velocity.sqrMagnitude > 0.5f && !this._isReady)
		{
			return false;
		}
		this._isReady = true;
		return true;
	}

	private void Update()
	{
		if (!this.isReady())
		{
			return;
		}
		this.adjustMoveRotation();
		base.GetComponent<Rigidbody>().velocity = this._walkDir * 2f;
		base.GetComponent<BasePlayer>().disableAni = true;
	}

	private void adjustMoveRotation()
	{
		Vector3 velocity = base.GetComponent<Rigidbody>().velocity;
		velocity.y = 0f;
		if (velocity != Vector3.zero)
		{
			base.transform.rotation = Quaternion.Lerp(base.transform.rotation, Quaternion.LookRotation(velocity), Time.deltaTime * 5f);
		}
	}

	protected virtual void OnCollisionEnter(Collision collision)
	{
		ContactPoint[] contacts = collision.contacts;
		for (int i = 0; i < contacts.Length; i++)
		{
			ContactPoint contactPoint = contacts[i];
			// The loop breaks after the first contact, so the direction flips once per collision
			// however many contacts there are.
			this._walkDir = -this._walkDir;
			break;
		}
	}
}
