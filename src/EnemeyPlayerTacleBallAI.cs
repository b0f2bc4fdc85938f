/*
 * Runs an enemy tackle on the ball, choosing a tall or low clip from the ball's height. Start
 * hides the shadow, stops the body and faces the ball, angled 45° to one side. After 0.5 s for the
 * low tackle or 0.6 s for the tall one it may resume, but only once the session has shot. The low
 * tackle then plays its resume clip before setAiBack restores the player and returns to
 * EnemeyPlayerAI with no reaction delay.
 */
using UnityEngine;

class EnemeyPlayerTacleBallAI : BaseAI
{
    string aniName;
    bool _resumed;

    // Use this for initialization
    void Start ()
    {
		GetComponentInChildren<SimpleShadow> ().enabled = false;
        aniName = getAniName();

        _ani.playAni(aniName);
        GetComponent<APlayer>().disableAni = true;
		GetComponent<Rigidbody> ().velocity = Vector3.zero;

		if(aniName =="tacleBall")
			Invoke("resumeFromAni",0.5f);
		else
			Invoke("resumeFromAni",0.6f);

		var toBall = _ball.transform.position - transform.position;
		toBall.y = 0f;
		transform.rotation = Quaternion.LookRotation (toBall);

		var ballVel = _ball.GetComponent<Rigidbody> ().velocity;
		// For a ball straight ahead along +z this normal is -x, so a positive dot means the ball
		// moves toward that side. That case mirrors the clip and yaws +45°; otherwise the clip is
		// unmirrored and the yaw turns -45°.
		var normal = Vector3.Cross (toBall, Vector3.up);

		if (Vector3.Dot (normal, ballVel) > 0) {
			_ani.transform.Find (aniName).localScale = new Vector3 (-1f, 1f, 1f);
			transform.localRotation = transform.localRotation * Quaternion.Euler (0f, 45, 0f);
		} 
		else 
		{
			_ani.transform.Find (aniName).localScale = new Vector3 (1f, 1f, 1f);
			transform.localRotation = transform.localRotation * Quaternion.Euler (0f, -45f, 0f);
		}

		GameSession.instance.enemeyTacledBall = true;
	}

    string getAniName()
    {
        if (_ball.transform.position.y > 0.8f)
        {
            return "tacleBallTall";
        }

        return "tacleBall";
    }

    void resumeFromAni()
    {
        _resumed = true;
    }

    void Update()
    {
        if (!_resumed)
            return;
		
		if (!GameSession.instance.shooted)
			return;

		if (aniName == "tacleBall") {
			_ani.playAni ("tacleBallResume", false, () => {
				setAiBack ();
			});
		} else {
			setAiBack ();
		}
    }

    void setAiBack()
    {
		GetComponentInChildren<SimpleShadow> ().enabled = true;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<APlayer>().disableAni = false;
        GetComponent<BasePlayer>().stand();
        var ai = setAI<EnemeyPlayerAI>();
        ai.reactTime = 0;
    }
}
