/*
 * Picks the enemy player's first behaviour from its distance to the ball and the current level's
 * data, then turns it to face the ball. A nearby player runs to a position unless the level's ball
 * is static. A player a little farther off watches the ball only when it stands ahead of the ball
 * and the level has no wall. Every other case falls back to waiting.
 */
using UnityEngine;
using System.Collections.Generic;


public class EnemeyPlayerInitAI : BaseAI
{
    void Start()
    {
        //get otherplayers
        List<GameObject> enemeys = GameSession.instance.enemeys;

        GetComponent<BasePlayer>().stand();
        bool setted = false;

        //if in attack range
        float distanceToBall = Vector3.Distance(_ball.transform.position, transform.position);
        LevelData levelData = LevelManager.instance.getDataByLevel(GameSession.level);

        // Normal and slide-line kicks widen the run range: a player up to 15 units away whose z is
        // below the ball's also qualifies. For example, at distance 12, with z 3 against a ball at
        // z 8 and the door more than 4 further along z, it runs.
        bool isStealType = levelData.kickType == KickType.NORMAL || levelData.kickType == KickType.SLIDELINE;
        if ((distanceToBall <= 5.5f || (isStealType && distanceToBall < 15 & transform.position.z < _ball.transform.position.z))
            && _door.transform.position.z - transform.position.z > 4f)
        {
            if (!levelData.isBallStatic)
            {
                setAI<EnemeyPlayerRunToPosAI>();
                setted = true;
            }
        }
        else if (distanceToBall <= 10f)//watch ball
        {
            if (transform.position.z > _ball.transform.position.z && levelData.playerWallNum == 0)
            {
                setAI<EnmeyPlayerWatchBallAI>();
                setted = true;
            }
        }

        // Also reached when a close player meets a static ball, or when the watch test fails.
        if (!setted)
        {
            setAI<EnemeyPlayerWaitAI>();
        }


        // The chosen behaviour starts with the body already snapped toward the ball.
        towardPos(_ball.transform.position, true);
    }
    /// <summary>
    /// Rotates only while grounded and only around the vertical axis. The two negations cancel, so
    /// the facing points from the player to the target. A random yaw of up to 30 degrees either way
    /// is then added. With rightNow the new rotation is applied at once; otherwise it is approached
    /// each frame by Time.deltaTime * 30.
    /// </summary>
    void towardPos(Vector3 target, bool rightNow = false) {

        if (GetComponent<APlayer>().ground) {
            Vector3 _dir = target - transform.position;
            _dir *= -1;
            _dir.y = 0;
            // A zero horizontal offset leaves the rotation unchanged, since LookRotation needs a
            // non-zero direction.
            if (_dir.magnitude == 0) return;
            Vector3 rot = Quaternion.LookRotation(-_dir).eulerAngles;
            rot.x = 0;
            rot.z = 0;
            Quaternion newR = Quaternion.Euler(rot);

            newR *= Quaternion.Euler(0, UnityEngine.Random.Range(-30f, 30f), 0);

            if (!rightNow)
                transform.localRotation = Quaternion.Lerp(transform.localRotation, newR, Time.deltaTime * 30);
            else
                transform.localRotation = newR;
        }

    }
}
