/*
 * Holds the keeper still until it touches the ground, then plays the "late" animation once,
 * mirrored by which side of the ball it lies on, and returns to KeeperAI 0.35s later.
 */
using UnityEngine;

public class KeeperLateAI : BaseAI {

	bool _aniShown;
	void Start ()
	{
		GetComponent<APlayer>().disableAni = true;
	}
	private void Update()
	{
		if(!_aniShown)
		{
			if(GetComponent<APlayer>().ground)
			{
				_aniShown = true;
				showAni();
			}
		}
	}
	void showAni()
	{
		// Spin is cut to a tenth so the body settles while the animation plays.
		GetComponent<Rigidbody>().angularVelocity *= 0.1f;
        _ani.playAni("late", false, () => {
			_ani.playAni("end");
		});
		// dir is 1 when the keeper is right of the ball on x, else -1, and it flips the sprite
		// horizontally.
		float dir = transform.position.x - _ball.transform.position.x > 0? 1: -1;
		transform.Find("body/late").transform.localScale = new Vector3(dir, 1, 1);
		Invoke("onEnd", 0.35f);
	}
	void onEnd()
	{
		this.setAI<KeeperAI>();
	}
}
