/*
 * Runs one kick-out by this player. Start aims a kick direction from the player toward the ball,
 * flipping its z part so it is never positive. It then halts horizontal motion, plays a shoot
 * animation and schedules onHitBall 0.03 s later to launch the ball. When the animation ends, the
 * player hands control back to EnemeyPlayerAI, either directly or, after the overhead kick,
 * through a turn and a getup animation. The _aniName field is set by showShootAni and read by
 * onHitBall to decide whether the overhead kick may whiff.
 */
using UnityEngine;

public class KickBallOutAI : BaseAI
{
    Vector3 kickDir;
    string _aniName;
    public TouchPoint touchPoint = TouchPoint.LOW;
	
    // Use this for initialization
	void Start ()
	{
        Vector3 velocity = GetComponent<Rigidbody>().velocity;

        // Example: the ball is ahead by (0.6, 0, 0.8) after flattening and normalizing, so the z
        // flip gives (0.6, 0, -0.8).
        kickDir = _ball.transform.position - transform.position;
        kickDir.y = 0;
        kickDir = kickDir.normalized;
        if (kickDir.z > 0)
            kickDir.z *= -1;
        // The facing is set while kickDir is still level; writing y afterwards lifts only the
        // ball's launch, and kickDir is no longer unit length.
        GetComponent<Rigidbody>().rotation = Quaternion.LookRotation(kickDir);
        kickDir.y = Random.Range(1, 1.1f);
        // Only horizontal speed is cleared, so a jumping player keeps falling or rising.
        velocity.x = velocity.z = 0;
        GetComponent<Rigidbody>().velocity = velocity;

        BasePlayer player = GetComponent<BasePlayer>();
        showShootAni();
        player.toogleBallTriggers(true);

        Invoke("onHitBall", 0.03f);
	}
	
    void onHitBall()
    {
        if (_aniName == "shoot_daogua")
        {
            // The overhead kick misses on half its tries, but only while the ball rises or falls
            // faster than 5 and only once per session. Returning here leaves the ball's velocity
            // untouched.
            if (Random.Range(0f, 1f) < 0.5f)
            {
                Vector3 vel = Vector3.Project(_ball.GetComponent<Rigidbody>().velocity, Vector3.up);
                if(vel.magnitude > 5 && GameSession.instance.defenderDaoGuaMiss == false)
                {
                    GameSession.instance.defenderDaoGuaMiss = true;
                    return;
                }
            }
        }

        // With kickDir (0.6, 1.05, -0.8) and a roll of 10, the ball leaves at (6, 10.5, -8), and
        // at three quarters of that for a MIDDLE touch.
        Vector3 velocity = kickDir * Random.Range(8f, 15f);
        if(touchPoint == TouchPoint.MIDDLE)
        {
            velocity *= .75f;
        }

        _ball.GetComponent<Rigidbody>().velocity = velocity;
        // A clear after a shot that has neither won nor become a dribble counts as a loss. The
        // ball then moves to the onlyCollideGround layer.
        if (GameSession.instance.shooted && !GameSession.instance.isWin && !GameSession.instance.isDribble)
        {
            GameSession.instance.isLose = true;
            _ball.gameObject.layer = LayerMask.NameToLayer("onlyCollideGround");

            SoundManager.playSound(SoundManager.instance.kickBallSound, 0, .7f);
        }
    }

    public void showShootAni()
    {
        BasePlayer player = GetComponent<BasePlayer>();
        string aniName = getShootAniName();
        _aniName = aniName;
        // An x scale of -1 mirrors the animation when the player stands to the right of the ball.
        transform.Find("body/" + aniName).transform.localScale = new Vector3(getShootAniScaleX(), 1, 1);
        if (aniName == "shoot_daogua" )
        {
            GetComponentInChildren<SimpleShadow>().enabled = false;
            
        }
            
        _ani.playAni(aniName, false, () =>
        {
            if (_ani.currentAniName == "shoot_daogua")
            {
                Invoke("getup", 0.5f);
            }
            else
            {
                player.disableAni = false;
                player.stand();
                delayTo(resumeState, 0.5f);
            }
        });
        // This is set after playAni starts and is cleared again in the completion callback or in
        // getup.
        player.disableAni = true;
    }
    void getup()
    {
        // The half turn appears to undo the facing left by the overhead kick before the getup
        // animation plays.
        transform.Rotate(0, 180, 0);
        _ani.playAni("getup", false, () =>
            {
                BasePlayer player = GetComponent<BasePlayer>();
                GetComponentInChildren<SimpleShadow>().enabled = true;
                player.disableAni = false;
                resumeState();
            });
    }

    void resumeState()
    {
        setAI<EnemeyPlayerAI>();
    }

    protected virtual string getShootAniName()
    {
        switch (touchPoint)
        {
            case TouchPoint.LOW:
                return "kickout";
            case TouchPoint.HIGH:
                return "shoot_tall";
            case TouchPoint.MIDDLE:
                // This reads kickDir, so Start must set it before calling showShootAni.
                if (isBackToBall)
                    return "shoot_daogua";

                return "shoot_top";
            default:
                break;
        }
        return "shoot_middle";
    }
    protected virtual float getShootAniScaleX()
    {
        if (transform.position.x > _ball.transform.position.x)
            return -1;
        else
            return 1;
    }
    private bool isBackToBall
    {
        get 
        {
            Vector3 ballToPlayer = _ball.transform.position - transform.position;
            ballToPlayer.y = 0;
            // The ball must lie mostly opposite the flipped kick direction, which means the z flip
            // reversed it, and the kick must point mostly along -z. kickDir's y part of about 1
            // shrinks both dot products: a flat (0, 0, -1) becomes about (0, 0.72, -0.69) with
            // back-dot 0.69.
            return  Vector3.Dot(kickDir.normalized, ballToPlayer.normalized) < -0.5f
                        && Vector3.Dot(kickDir.normalized, Vector3.back) >= 0.65f;
        }
    }
    private bool isBallInDangerTrigger(Vector3 dir)
    {
        Ray ray = new Ray(_ball.transform.position, dir);
        // Casts up to 30 units from the ball and hits only colliders on the doorDangerTrigger
        // layer.
        return Physics.Raycast(ray, 30, 1 << LayerMask.NameToLayer("doorDangerTrigger"));
    }
}
