/*
 * Steers this player toward the teammate holding the ball at 4.75 per second. Within 1.2 of that
 * teammate it stops, plays happy and becomes kinematic, and _canMove ends the loop.
 */
using UnityEngine;

public class RunToTeammateAI : BaseAI
{
    private bool _canMove = true;

    void Start()
    {
        // Freezing x and z rotation keeps collisions from tipping the body while it runs.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
    }

    void Update()
    {

        if (_canMove)
        {
            float runSpeed = 5;
            GetComponent<BasePlayer>().run();
            Vector3 dir = GameSession.instance.HoldingBallTeamMate.transform.position;
            float speed = runSpeed * 0.95f;
            if (Vector3.Distance(dir, transform.position) < 1.2f)
            {
                // This last speed is the current speed divided by 5, so 4.75 becomes 0.95, a near
                // stop just before the body turns kinematic.
                speed = transform.GetComponent<Rigidbody>().velocity.magnitude / runSpeed;
                _canMove = false;
                GetComponent<BasePlayer>().happy();
                GetComponent<Rigidbody>().isKinematic = true;
            }
            dir = dir - transform.position;
            transform.rotation = Quaternion.LookRotation(dir);
            // The facing is set before y is dropped, so it can tilt toward the teammate's height
            // while the movement stays horizontal.
            dir.y = 0;
            dir = dir.normalized;
            transform.GetComponent<Rigidbody>().velocity = dir * speed;
        }
       
    }
}
