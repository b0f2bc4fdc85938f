/*
 * Plays kneeSlide until the speed falls below about 0.14 (a squared speed of 0.02), then plays
 * disappoint4 or disappoint2 at even odds, a single time.
 */
using UnityEngine;

public class KeeperKneeSlideAI : BaseAI {
	bool _isSlideDone;
	private void Start()
	{
		GetComponent<APlayer>().disableAni = true;
		_ani.playAni("kneeSlide");
	}
	void Update()
	{
		if(!_isSlideDone)
		{
			if(GetComponent<Rigidbody>().velocity.sqrMagnitude < 0.02f)
			{
				onSlideDone();
			}
		}
	}
	void onSlideDone()
	{
		// Set first so the finishing animation starts only once.
		_isSlideDone = true;
		if(Random.Range(0, 1f) < 0.5f)
			_ani.playAni("disappoint4");
		else
			_ani.playAni("disappoint2", true);
	}
}
