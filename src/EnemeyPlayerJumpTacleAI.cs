/*
 * Launches the enemy in a tackle jump toward the ball and ends the jump once it lands. Start sets
 * the rigidbody velocity directly: 1.5 horizontally toward the ball, a random 3 to 5 upward, and a
 * small spin around the vertical axis. Update hands control back to waiting while no shot has been
 * taken, and to the jumped behaviour on landing.
 */
using UnityEngine;

class EnemeyPlayerJumpTacleAI : BaseAI
{
    float _playerTall;
    Ball ballCom;

    float maxSpd = 5f;
    Rigidbody _rig, _ballRig;

    float _time;


    void Start()
    {

        _rig = GetComponent<Rigidbody>();
        ballCom = _ball.GetComponent<Ball>();
        _ballRig = _ball.GetComponent<Rigidbody>();

        jump();

        _time = Time.time;
    }
    void jump()
    {

        Vector3 ballSpd = _ball.GetComponent<Rigidbody>().velocity;
        Vector3 ballOriSpd = ballSpd;
        ballOriSpd.y = 0;
        Vector3 _dir = (transform.position - _ball.transform.position);
        _dir.y = 0;
        float _dis = _dir.magnitude;
        Vector3 _toward = _dir;
        _toward.y = 0;
        _toward = _toward.normalized;

        Vector3 projectSpd = Vector3.Project(ballSpd, _toward);
        float t = _dis / projectSpd.magnitude;


        // _dir points from the ball to the player, so its negation aims the jump at the ball.
        Vector3 jumpSpd = -_dir.normalized * 1.5f;

        jumpSpd.y =  getJumpSpd();
        _rig.velocity = jumpSpd;
        // Faces along the horizontal part of the launch velocity.
        transform.rotation = Quaternion.LookRotation(new Vector3(jumpSpd.x, 0, jumpSpd.z));

        _rig.angularVelocity = new Vector3(0, 1, 0);

    }


    void Update()
    {
        if (!GameSession.instance.shooted) {
            setAI<EnemeyPlayerWaitAI>();
            return;
        }
        //when fall to ground; jump end
        if (GetComponent<APlayer>().ground) {
            // Being grounded is not enough right after take-off, while the vertical speed is still
            // positive. The switch waits until the player is no longer rising.
            if (GetComponent<Rigidbody>().velocity.y <= 0f) {
                setAI<EnemeyPlayerJumpedAI>();
            }
        }
    }
    float getJumpSpd() {
        return UnityEngine.Random.Range(3f, 5f);
    }
}
