/*
 * Performs a low save. Start mirrors and plays save_low, turns the keeper halfway toward the ball,
 * and switches off gravity, collider and shadow. FixedUpdate holds the body from spinning and
 * bleeds off its speed. When the animation ends, the keeper waits 0.5s, plays getup, then resetAI
 * restores gravity, collider and shadow and hands control to KeeperAI.
 */
using UnityEngine;

class KeeperSaveLowAI : BaseAI {
    private void Start()
    {
		GetComponent<BaseKeeper>().disableAni = true;
		transform.Find("body/save_low").localScale = new Vector3(getScaleX(), 1, 1);
        _ani.playAni("save_low", false, onAniPlayed);
        Vector3 dir = (_ball.transform.position - transform.position);
        dir.y = 0;
        var rotTar = Quaternion.LookRotation(dir);
        var org = Quaternion.LookRotation(Vector3.back);
        // A factor of 0.5 faces midway between the ball direction and straight back.
        transform.rotation = Quaternion.Lerp(rotTar, org, 0.5f);
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Collider>().enabled = false;
        GetComponent<SimpleShadow>().enabled = false;
    }
	float getScaleX()
	{
		Vector3 dir = (_ball.transform.position - transform.position);
        dir.y = 0;
		// The ball's path is cast onto a plane through the keeper facing back. A crossing point on
		// the keeper's right side gives -1, anything else gives 1.
		Plane plane = new Plane(Vector3.back, transform.position);
		Ray ray = new Ray(_ball.transform.position, _ball.GetComponent<Rigidbody>().velocity);
		float distance;
		plane.Raycast(ray, out distance);
		Vector3 contactPoint = ray.GetPoint(distance);
		Vector3 dir2 = contactPoint - transform.position;

		return Vector3.Dot(transform.right, dir2.normalized) > 0? -1 : 1;
	}
    void onAniPlayed()
    {
        delayTo(getUp, 0.5f);
    }
    void getUp()
    {
        _ani.playAni("getup", false, resetAI);
    }
    void resetAI()
    {
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Collider>().enabled = true;
        GetComponent<SimpleShadow>().enabled = true;
        this.setAI<KeeperAI>();
    }
    void FixedUpdate()
    {
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        // Speed drops 15% each physics step, e.g. 10, 8.5, 7.225.
        GetComponent<Rigidbody>().velocity *= 0.85f;
    }
}
