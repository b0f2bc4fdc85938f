/*
 * Scripts a short run that ends exactly at the player's current spot. Start moves the player back
 * 3.5 to 4 units against a heading toward the real ball position, with that heading turned by up
 * to 30 degrees. It then disables physics and sets a speed so the run takes `time` seconds. Update
 * steps along the heading until the time is up or the spot is reached or passed. onDone restores
 * physics, keeps the running speed and hands over to waiting with a fivefold delay.
 */
using UnityEngine;


public class EnemeyPlayerRunToPosAI : BaseAI
{

    Vector3 targetPos;
    float vel;
    public float time = 0.9f;

    Vector3 _dir;
    float _startTime;

    int doorDangerTriggerLayer;

    void Start()
    {
        _startTime = Time.time;

        //charge wrong position
        time = Mathf.Max(LevelManager.instance.getDataByLevel(GameSession.level).ballComeTime, time);
        initPos();

        GetComponent<BasePlayer>().run();
        GetComponent<BasePlayer>().disableAni = true;

        //avoid run to 危险区
        doorDangerTriggerLayer = LayerMask.NameToLayer("doorDangerTrigger");
    }

    void initPos()
    {
        Vector3 _dir = GameSession.instance.realBallPos - transform.position;
        _dir.y = 0;
        _dir = Quaternion.Euler(0, UnityEngine.Random.Range(-30f, 30f), 0) * _dir;
        _dir = _dir.normalized;
        this._dir = _dir;

        // Kinematic body and no collider, so only the scripted steps move the player during the
        // run.
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Collider>().enabled = false;
        targetPos = transform.position;
        transform.position -= UnityEngine.Random.Range(3.5f, 4f) * _dir;
        float dis = (transform.position - targetPos).magnitude;
        // For example, an offset of 3.75 with time 1.5 gives a speed of 2.5 units per second.
        vel = dis / time;


        transform.rotation = Quaternion.LookRotation(_dir);


    }
    void Update()
    {
        transform.rotation = Quaternion.LookRotation(_dir);
        Vector3 nextPos = transform.position + Time.deltaTime * _dir * vel;

        // A non-positive dot product means the target now lies behind the player along _dir.
        if (Time.time - _startTime >= time || Vector3.Dot(targetPos - transform.position, _dir) <= 0) //reach target pos
        {
            onDone();
        }
        else
        {
            transform.position = nextPos;
        }
    }
    void onDone()
    {
        // Snapping to the target removes any overshoot from the last step. The velocity then
        // carries the run speed into physics.
        transform.position = targetPos;
        GetComponent<Collider>().enabled = true;
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().velocity = (vel * _dir);
        var ai = setAI<EnemeyPlayerWaitAI>();
        ai.delayMultipiler = 5f;
    }

    /// <summary>
    /// Casts a ray of length 50 from the ball toward this player against the doorDangerTrigger
    /// layer only. It is true when anything on that layer is hit.
    /// </summary>
    bool isBallInDangerTrigger
    {
        get
        {
            Vector3 dir = transform.position - _ball.transform.position;
            Ray ray = new Ray(_ball.transform.position, dir);
            bool isIn = Physics.Raycast(ray, 50f, 1 << doorDangerTriggerLayer);
            return isIn;
        }
    }
}
