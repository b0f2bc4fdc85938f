/*
 * An idle state that turns animation back on at start and, only while the player is grounded,
 * damps horizontal velocity each frame.
 */
using UnityEngine;

public class PlayerRestAI : BaseAI 
{
	private float _startTime;
	public PlayerRestAI()
	{
	}

	void Start () 
	{
        _startTime = Time.time;
        GetComponent<BasePlayer>().disableAni = false;
    }
    // Update is called once per frame
    void Update () 
	{
		if (!GetComponent<BasePlayer> ().ground)
			return;
        Vector3 vel = GetComponent<Rigidbody>().velocity;
        // Each frame keeps 98% of the speed, so horizontal speed halves after about 34 frames
        // (0.98^34 ≈ 0.50).
        vel.x *= 0.98f;
        vel.z *= 0.98f;
        GetComponent<Rigidbody>().velocity = vel;
	}
}
