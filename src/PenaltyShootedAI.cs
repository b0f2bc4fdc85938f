/*
 * Each frame picks the next AI for a friendly player from GameSession flags, in order: no shot
 * means wait, a win means celebrate, and a held or lost ball means sad. The isLose property
 * decides a loss from the ball's path and collisions.
 */
using UnityEngine;

public class PenaltyShootedAI : BaseAI
{
    int loseFrame = 0;

    void Update()
    {
        if (!GameSession.instance.shooted)
        {
            setAI<FriendPlayerWaitAI>();
            return;
        }
        if (GameSession.instance.isWin)
        {
            // In a win, the player stays in this AI until grounded, so an airborne player does not
            // celebrate mid-air.
            if (GetComponent<BasePlayer>().ground)
            {
                if (GameSession.instance.HoldingBallTeamMate == gameObject)
                {
                    if(GameSession.mode != GameMode.ACADEMY)
                        setAI<CelebrateAI>();
                    else
                        setAI<SmallCelebrateAI>();
                }
                else
                {
                    setAI<FriendPlayerHappyAI>();
                }
            }
            return;
        }

        if (GameSession.instance.holded)
        {
            setAI<FriendPlayerSadAI>();
            return;
        }
        if (GameSession.instance.isLose)
        {
            setAI<FriendPlayerSadAI>();
            return;
        }
    }
    private bool isLose
    {
        get
        {
            Ray ray = new Ray(_ball.transform.position, _ball.GetComponent<Rigidbody>().velocity);
            bool headsForGoal = Physics.Raycast(ray, 100, 1 << LayerMask.NameToLayer("doorDangerTrigger"));
            // The result is a loss when the ball is not heading into the goal trigger, has hit the
            // door or a player, and sits more than 0.3 short of the door's z.
            return !headsForGoal && (GameSession.instance.hitDoor || GameSession.instance.hitPlayer) && _ball.transform.position.z < _door.transform.position.z - .3f;
        }
    }
}
