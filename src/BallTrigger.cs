/*
 * Works out how high a ball-tagged collider touches this trigger and passes that to registered
 * callbacks. On entry it calls each onHitBallHandler entry, and on each physics step of overlap
 * each onHitBallStayHandler entry. Each call gets this trigger and a TouchPoint band taken from
 * the ball's height against the marker transforms.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class BallTrigger : MonoBehaviour
{

    public Transform lowPoint;
    public Transform middlePoint;
    public Transform highPoint;
    public Transform topPoint;

    public List<Action<BallTrigger, TouchPoint>> onHitBallHandler = new List<Action<BallTrigger, TouchPoint>> ();
    public List<Action<BallTrigger, TouchPoint>> onHitBallStayHandler = new List<Action<BallTrigger, TouchPoint>> ();
    
    void OnTriggerEnter (Collider other)
    {
        if (other.gameObject.tag == "ball") {
            // Handlers run from a copy, so ones added or removed during dispatch don't change
            // which handlers run this time.
            var arr = new List<Action<BallTrigger, TouchPoint>> ();
            onHitBallHandler.ForEach (p => {
                arr.Add (p);
            });
            for (var i = 0; i < arr.Count; i++) {
                arr [i] (this, getTouchPoint (other.transform));
            }
        }
    }

    void OnTriggerStay (Collider other)
    {
        if (other.gameObject.tag == "ball") {
            var arr = new List<Action<BallTrigger, TouchPoint>> ();
            onHitBallStayHandler.ForEach (p => {
                arr.Add (p);
            });
            for (var i = 0; i < arr.Count; i++) {
                arr [i] (this, getTouchPoint (other.transform));
            }
        }
    }

    /// <summary>
    /// The first band whose marker lies strictly below the ball wins, checking from the top down.
    /// For example, with a ball at y=2.5, top at 3 and high at 2, the result is HIGH. lowPoint is
    /// never read, so anything at or below middlePoint is LOW.
    /// </summary>
    TouchPoint getTouchPoint (Transform ballTrans)
    {
        if (ballTrans.position.y > topPoint.position.y) {
            return TouchPoint.TOP;
        }
        if (ballTrans.position.y > highPoint.position.y) {
            return TouchPoint.HIGH;
        }
        if (ballTrans.position.y > middlePoint.position.y) {
            return TouchPoint.MIDDLE;
        }
        return TouchPoint.LOW;
    }

    void OnDestroy()
    {
        onHitBallHandler.Clear ();
        onHitBallStayHandler.Clear ();
    }
}
