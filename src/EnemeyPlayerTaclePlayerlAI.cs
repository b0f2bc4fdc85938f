/*
 * Runs an enemy tackle aimed at a player, with one of two clip variants picked at random. Start
 * stops the body and switches off collider, gravity, shadow and animation driving. The player
 * faces the teammate holding the ball if there is one, else the ball. After 0.5 s the matching
 * reset clip plays and its end marks the AI resumed. Update then waits for the shot, turns toward
 * the ball for 0.6 s, restores physics and returns to EnemeyPlayerAI with no reaction delay.
 */
using UnityEngine;
using System;

class EnemeyPlayerTaclePlayerlAI : BaseAI
{
    int aniDex = 1;
	float _startTime;
	bool _resumed;

    void Start ()
    {

		this.GetComponentInChildren<SimpleShadow> ().enabled = false;

        aniDex = UnityEngine.Random.Range(0f, 1f) < 0.5 ? 1 : 2;
        string aniName = getAniName();

        _ani.playAni(aniName, false, () =>
        {

        });

		GetComponent<APlayer> ().disableAni = true;
		GetComponent<Rigidbody> ().velocity = Vector3.zero;

		GetComponent<Collider> ().enabled = false;
		GetComponent<Rigidbody> ().useGravity = false;

		delayTo (resumeFromAni, 0.5f);

		var teamMate = GameSession.instance.HoldingBallTeamMate;
		var ball = _ball.transform.position;
		var playerPos = transform.position;
		var toBall = ball - playerPos;
		var ballVel = _ball.GetComponent<Rigidbody> ().velocity;
		var ballDir = ballVel;
		// A still ball gives no heading, so the direction from the holding teammate to the ball is
		// used instead.
		if (ballDir.sqrMagnitude <= 0 && GameSession.instance.HoldingBallTeamMate != null) {
			ballDir = ball - GameSession.instance.HoldingBallTeamMate.transform.position;
		}



		// The mirroring test uses the line to the ball even when the player ends up facing the
		// teammate.
		var normal = Vector3.Cross (toBall, Vector3.up);
		transform.localRotation = Quaternion.LookRotation (new Vector3 (toBall.x, 0, toBall.z));
		if (teamMate != null) {
            var toTargetPlayer = teamMate.transform.position - playerPos;
            transform.localRotation = Quaternion.LookRotation(new Vector3(toTargetPlayer.x, 0, toTargetPlayer.z));
        }
		if (Vector3.Dot (normal, ballDir) > 0) {
			_ani.transform.Find (aniName).localScale = new Vector3 (-1f, 1f, 1f);
		} 
		else 
		{
			_ani.transform.Find (aniName).localScale = new Vector3 (1f, 1f, 1f);
		}
	}
		
    void resumeFromAni()
    {
		this.GetComponentInChildren<SimpleShadow> ().enabled = true;

        _ani.playAni(getResumeAniName(), false, () =>
        {
			GetComponent<BasePlayer> ().stand ();
			_resumed = true;
        });
    }

	void Update()
	{
		
		if (!GameSession.instance.shooted)
			return;

		if (!_resumed)
			return;

		// Zero marks an unset start, so the 0.6 s turning window counts from the first frame that
		// is both resumed and shot.
		if (GameSession.instance.shooted && _startTime == 0) {
			_startTime = Time.time;
		}

		if (Time.time - _startTime < 0.6f) {
			GetComponent<PlayerMove> ().looAtTarget (_ball.transform.position, 10f);
			return;
		}
			GetComponent<Collider> ().enabled = true;
			GetComponent<APlayer> ().disableAni = false;
			GetComponent<Rigidbody> ().useGravity = true;
			GetComponent<BasePlayer> ().stand ();

			setAiBack ();

	}

    void setAiBack()
    {
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<APlayer>().disableAni = false;
        GetComponent<BasePlayer>().stand();
        var ai = setAI<EnemeyPlayerAI>();
        ai.reactTime = 0;
    }

    string getAniName()
    {
        return aniDex == 1 ? "taclePlayer" : "taclePlayer2";
    }

    string getResumeAniName()
    {
        return aniDex == 1 ? "tacle_player_reset" : "tacle_player_reset2";
    }

}
