/*
 * Extends EnemeyPlayerAI: Start copies the current enemy list and starts a coroutine that eases
 * the yaw toward the ball at a random rate of 3 to 5. The coroutine turns the player only while
 * the body is almost still, with speed² under 0.1. isNearEnough decides whether this player goes
 * for the ball from two things: its rank in the copied list sorted by distance and the nearest
 * enemy that still has an EnemeyPlayerAI.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class EnemeyPlayerWallJumpedAI : EnemeyPlayerAI
{
    Vector3 rotateOffset;
    float rotateSpd = 1f;
    List<GameObject> tempArr = new List<GameObject>();

    protected override void Start()
    {
        base.Start();

        GameSession.instance.enemeys.ForEach(p =>
        {
            tempArr.Add(p);
        });

        rotateSpd = UnityEngine.Random.Range(3f, 5f);
        rotateOffset = new Vector3();
        StartCoroutine(rotateToBall());
    }

    IEnumerator rotateToBall()
    {
		while (true) {
			Vector3 dir = _ball.transform.position - transform.position;
			dir += rotateOffset;
			dir.y = 0;

			var target = Quaternion.LookRotation (dir);
			var vel = GetComponent<Rigidbody> ().velocity;
			if (vel.sqrMagnitude < 0.1f) {
				var next = Quaternion.Lerp (transform.rotation, target, Time.deltaTime * rotateSpd);
				var euler = next.eulerAngles;

				euler.x = euler.z = 0;
				transform.rotation = Quaternion.Euler (euler);
			}
			yield return null;
		}
    }

    protected override bool isNearEnough
    {
        get
        {
            float minDis = float.MaxValue;
            GameObject ret = null;
            for (int i = 0; i < tempArr.Count; i++)
            {
                // GetComponent also finds subclasses, so players running this or other derived AIs
                // still count.
                if (tempArr[i].GetComponent<EnemeyPlayerAI>() == null)
                    continue;
                if (Vector3.Distance(_ball.transform.position, tempArr[i].transform.position) < minDis)
                {
                    minDis = Vector3.Distance(_ball.transform.position, tempArr[i].transform.position);
                    ret = tempArr[i];
                }
            }

            // The sort reorders the stored list itself on every call and includes enemies without
            // the AI.
            tempArr.Sort((p1, p2)=> 
            {
                var dis1 = (p1.transform.position - _ball.transform.position).sqrMagnitude;
                var dis2 = (p2.transform.position - _ball.transform.position).sqrMagnitude;
                return dis1 < dis2 ? -1 : 1;
            });

            int pos = tempArr.IndexOf(gameObject);

            // Ranks 0 and 1 pass unless another AI enemy is nearest within 6: at 4 the result is
            // false, at 7 it is true. A player missing from the list gets -1 and also takes this
            // branch.
            if (pos <= 1)
            {
                if (ret != gameObject && minDis <= 6)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }
    }
}
