/*
 * Keeps a single shared instance that collects teammate and enemy transforms from GameSession at
 * Start, unless a replay is running. Every 0.1 s it re-sorts both lists by nearness to the ball
 * and rebuilds a map from each enemy to the teammate, or the ball, that it should follow.
 * Teammates are ranked by squared distance to the ball, and enemies by squared distance from where
 * the ball's horizontal motion is projected to be. The public getters read that map and those
 * orders, so their answers reflect the latest tick and are empty or null before the first one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class GameStatus : MonoBehaviour {
    public static GameStatus instance;
    public System.Collections.Generic.List<UnityEngine.Transform> teamMatesAndBall = new System.Collections.Generic.List<UnityEngine.Transform>();
    public System.Collections.Generic.List<UnityEngine.Transform> teamMates = new System.Collections.Generic.List<UnityEngine.Transform>();
    public System.Collections.Generic.List<UnityEngine.Transform> enemeys = new System.Collections.Generic.List<UnityEngine.Transform>();

    GameObject ball;
    Rigidbody ballRig;
    Transform ballTrans;

    /// <summary>
    /// Keys are enemy objects and values are the teammate, or the ball, that each one follows; it
    /// is cleared and rebuilt on every assignment pass.
    /// </summary>
    Dictionary<GameObject, GameObject> _assignDic = new Dictionary<GameObject, GameObject>();

    void Awake() {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        // In a replay the component disables itself before starting the coroutine, so the lists
        // stay empty and getFollowTarget returns null.
        if (GameSession.isReplay) {
            enabled = false;
            return;
        }

        if (ball == null) {
            ball = GameObject.FindGameObjectWithTag("ball");
            ballTrans = ball.transform;
            ballRig = ball.GetComponent<Rigidbody>();
        }

        GameSession.instance.teamMates.ForEach(p => {
            teamMates.Add(p.transform);
            teamMatesAndBall.Add(p.transform);
        });
        // The ball is appended after every teammate, so it is the last entry of teamMatesAndBall.
        teamMatesAndBall.Add(ball.transform);

        GameSession.instance.enemeys.ForEach(p => {
            enemeys.Add(p.transform);
        });

        StartCoroutine(tick());
    }

    IEnumerator tick() {
        while(true) {
            yield return new WaitForSeconds(0.1f);
            sortPlayersByToBallDis();
            // Sorting runs first because the round-robin step in assginFollowTargets walks
            // teamMates in this order, so teammates nearer the ball are offered leftover enemies
            // first.
            assginFollowTargets();
        }
    }

    void sortPlayersByToBallDis() {
        // list aliases teamMates, so the sort reorders the shared list in place.
        var list = teamMates;
        list.Sort((p1, p2) => {
            float dis1 = (p1.position - ballTrans.position).sqrMagnitude;
            float dis2 = (p2.position - ballTrans.position).sqrMagnitude;
            if (dis1 < dis2) {
                return -1;
            } else if (dis1 > dis2) {
                return 1;
            } else {
                return 0;
            }
        });

        list = enemeys;
        var ballVel = ballRig.velocity;
        ballVel.y = 0;
        list.Sort((p1, p2) => {
            Vector3 toBall1 = p1.position - ballTrans.position;
            Vector3 toBall2 = p2.position - ballTrans.position;
            toBall1.y = toBall2.y = 0;

            float dis1 = getForecastDis(p1);
            float dis2 = getForecastDis(p2);

            if (dis1 < dis2) {
                return -1;
            } else if (dis1 > dis2) {
                return 1;
            } else {
                return 0;
            }
        });
    }

    /// <summary>
    /// The time is the target's distance from the ball divided by the ball's horizontal speed, and
    /// the result is the squared gap between the target and the ball pushed forward for that time.
    /// Example: ball at origin moving (2,0,0) and target at (10,0,0) give distance 10 and time 5,
    /// so the forecast is (10,0,0) and the result is 0.
    /// </summary>
    float getForecastDis(Transform target) {
        var ballVel = ballRig.velocity;
        ballVel.y = 0;

        float dis = (target.position - ballTrans.position).magnitude;
        float time = dis / ballVel.magnitude;

        Vector3 forcastPos = ballTrans.position + ballVel * time;
        return (forcastPos - target.position).sqrMagnitude;
    }

    public void assginFollowTargets() {
        int friendLen = teamMates.Count;
        int enemeyLen = enemeys.Count;

        _assignDic.Clear();

        // A lone enemy follows the ball itself, and no teammate is assigned.
        if (enemeyLen == 1) {
            _assignDic[enemeys[0].gameObject] = ball;
            return;
        }

        List<AssignData> tempList = new List<AssignData>();
        AssignData data ;
        Transform friendTrans, enemeyTrans;
        GameObject friendObj, enemeyObj;

        // Builds every teammate–enemy pair with its squared distance, friendLen × enemeyLen
        // entries.
        for (int i = 0;i < friendLen;i++) {
            friendTrans = teamMates[i];
            for (int j = 0;j < enemeyLen;j++) {
                enemeyTrans = enemeys[j];

                friendObj = friendTrans.gameObject;
                enemeyObj = enemeyTrans.gameObject;

                data = new AssignData();
                data.friend = friendObj;
                data.enemey = enemeyObj;
				data.disSqrt = (friendTrans.position - enemeyTrans.position).sqrMagnitude;

                tempList.Add(data);

            }
        }
        // tempList contains respectively teamsmates and enemy dis combine 
        tempList.Sort((p1, p2) => {
            if (p1.disSqrt < p2.disSqrt) {
                return -1;
            } else if (p1.disSqrt > p2.disSqrt) {
                return 1;
            } else {
                return 0;
            }
        });

        // The greedy pass takes the closest pairs first and uses each enemy and each teammate at
        // most once, stopping at minLen pairs. For example, 3 teammates and 4 enemies give 3
        // one-to-one pairs.
        int minLen = Mathf.Min(friendLen, enemeyLen);
        int len = tempList.Count;
        for (int i = 0;i < len;i++) {
            var p = tempList[i];

            if (_assignDic.ContainsKey(p.enemey)) {
				//if the enemy in the assign dictionary skip the loop
                continue;
            }

			//if dictionary contains the val = p.friend skip the loop
            if (_assignDic.ContainsValue(p.friend)) {
                continue;
            }

			_assignDic[p.enemey] = p.friend;

			if (_assignDic.Count >= minLen) {
                break;
            }
        }

        // Enemies still unassigned get teammates round-robin, where index2 advances only on those
        // enemies. A teammate is taken only while it follows at most one enemy, so it ends with at
        // most two, and otherwise that enemy stays unmapped.
        int index1 = 0, index2 = 0;
        while (index1 < enemeyLen) {
            if (_assignDic.ContainsKey(enemeys[index1].gameObject)) {
                index1++;
                continue;
            }
            //最好三个人都是一对一盯防
            if (getFollowdNum(teamMates[index2].gameObject) <= 1) {
                _assignDic[enemeys[index1].gameObject] = teamMates[index2].gameObject;
            }
            index2 ++;
            if (index2 >= friendLen) {
                index2 = 0;
            }
            index1 ++;
        }
    }



    /// <summary>
    /// Counts how many enemies are currently mapped to this teammate.
    /// </summary>
    public int getFollowdNum(GameObject friend) {
        int count = 0;
        foreach (var go in _assignDic.Values) {
            if(go == friend) {
                count ++;
            }
        }

        return count;
    }

    public GameObject getFollowTarget(GameObject enemey) {
        if (_assignDic.ContainsKey(enemey)) {
            return _assignDic[enemey];
        }

        return null;
    }

    /// <summary>
    /// Gives the object's rank in the latest sort, or -1 if its transform is not in the list.
    /// </summary>
    public int getNearBallEnemeyOrder(GameObject target ) {
        return enemeys.IndexOf(target.transform);
    }

    public int getNearBallFriendOrder(GameObject target) {
        return teamMates.IndexOf(target.transform);
    }
}
