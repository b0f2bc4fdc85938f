using UnityEngine;

public class FriendPlayerHappyAI : BaseAI
{
	// Use this for initialization
	void Start () {
		// Celebrating players only collide with the ground.
		gameObject.layer = LayerMask.NameToLayer("onlyCollideGround");
	}
	
	// Update is called once per frame
	void Update () {
		Rigidbody rig = GetComponent<Rigidbody>();
		Vector3 vel = rig.velocity;
		// The x and z speed is divided by 1.1 each frame until the player almost stops, then he
		// cheers once and turns off.
		if (vel.sqrMagnitude <= 0.1f)
		{
			GetComponent<BasePlayer>().happy();
			enabled = false;
		}
		else
		{
			vel.x /= 1.1f;
			vel.z /= 1.1f;
			rig.velocity = vel;
		}
	}
}
