/*
 * Drives the flight of a shot ball once the session marks it as shot. Each physics step bends the
 * horizontal velocity by spin and adds extra downward gravity, with more again when needDrop
 * judges the ball would sail high over the door. Collisions sort each contact by ground layer or
 * by tag (door, player, keeper, net, model) to damp velocity and spin, play a scaled sound, log a
 * replay event and set hit flags on the shared GameSession. Triggers set win or lose. getDropPoint
 * predicts when and where the ball reaches a height, using the deltaVel and deltaTime stored at
 * the end of every FixedUpdate.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

    [HideInInspector]
    public bool affectByWind = true;

    public GameObject door;

    public bool isHoled;
    Rigidbody _rig;

    float _ballRadius;

    public Vector3 startPos;
    Transform _doorTrans;

    float _startTime;

    Transform _myTrans;

    float dropRatio = 1f;
    float spinRatio = 1f;

    float _realGravity;

    int groundLayer;

    Vector3 _lastVel = Vector3.zero;
    public Vector3 deltaVel = Vector3.zero;
    public float deltaTime = 1f;

    public bool grounded;

    /// <summary>
    /// Unity normalizes the normal, so this is the horizontal plane y = 0 through the origin.
    /// needDrop casts a straight ray along the velocity onto it.
    /// </summary>
    Plane _plane = new Plane(Vector3.up * 3f, Vector3.zero);
    Ray _ray = new Ray();

    /// <summary>
    /// getDropPoint returns this one shared instance, so each call overwrites the result of the
    /// previous call.
    /// </summary>
    BallDropPoint _dropPoint = new BallDropPoint();

    void Start () {
        if(GameSession.isReplay){
            enabled = false;
            return;
        }
        // The radius is half the world-space bounds width, so it includes the object's scale.
        _ballRadius = GetComponent<Collider>().bounds.size.x / 2f;
        _rig = GetComponent<Rigidbody>();
        startPos = transform.position;

        dropRatio = SKillDataUtil.dropRatio;
        spinRatio = SKillDataUtil.spinRatio;

        _doorTrans = door.transform;
        groundLayer = LayerMask.NameToLayer("ground");
    }
    /// <summary>
    /// Moves the origin used by the spin cut-off, needDrop and movedDis to the current position.
    /// </summary>
    public void reset(){
        startPos   = transform.position;
        _startTime = Time.time;
    }
    void Update () {
        if(isHoled){
            _rig.isKinematic = true;
        }
    }
    void FixedUpdate() {
        if(!GameSession.instance.shooted){
            return;
        }
        // Only 35% of the body spin bends the path. Once the ball is 30 units from startPos (900
        // is 30 squared), that share drops to 0.35 × 0.35 ≈ 12%.
        Vector3 angularVel = _rig.angularVelocity * 0.35f;
        if((myTrans.position - startPos).sqrMagnitude >= 900f){
            angularVel *= 0.35f;
        }

        float curv = 0.0835f * spinRatio;
        Vector3 speed = new Vector3(0f, angularVel.y * curv, 0f);
        Vector3 vel = _rig.velocity;
        // Euler takes degrees, so this turns the velocity about world Y each step. For example, a
        // raw spin of 20 rad/s gives 20 × 0.35 × 0.0835 ≈ 0.58° per step at spinRatio 1.
        Quaternion rot = Quaternion.Euler(speed);
        vel = rot * vel;

        _realGravity = 15.400001f;
        // A fixed 0.02 s slice of 15.4 gives 0.308 taken off vy every step. This comes on top of
        // any gravity the Rigidbody applies itself.
        float gv = _realGravity * 0.02f * -1f;
        vel.y += gv;

        Vector3 myPos = myTrans.position;
        Vector3 movedDis = myPos - startPos;
        movedDis.y = 0f;
        if(needDrop(vel, movedDis, myPos)){
            // At dropRatio 1 the ratio is 0.5: another 0.154 per step, and realGravity reports
            // 15.4 × 1.5 = 23.1.
            float ratio = 0.5f * dropRatio;
            vel.y += gv * ratio;
            _realGravity *= (1 + ratio);
        }

        _rig.velocity = vel;

        if(grounded){
            // Rolling damping runs only while the ground flag is set and speed is under 2. It
            // bleeds 5% of velocity and 10% of spin per step, and stops the ball outright once
            // horizontal speed falls below 0.3.
            if(vel.magnitude < 2f){
                _rig.velocity *= 0.95f;
                _rig.angularVelocity *= 0.9f;
                float spd = Vector3.ProjectOnPlane(_rig.velocity, Vector3.up).magnitude;
                if(spd < 0.3f){
                    _rig.velocity = Vector3.zero;
                }
            }
        }
        

        // The velocity change spans a whole physics step, collisions included, and feeds the
        // horizontal acceleration in getDropPoint. In FixedUpdate, Time.deltaTime returns the
        // fixed step. Before the shot these keep their previous values.
        deltaVel = _rig.velocity - _lastVel;
        deltaTime = Time.deltaTime;
        _lastVel = _rig.velocity;
    }

    Transform myTrans{
        get{
            if(_myTrans == null){
                _myTrans = transform;
            }
            return _myTrans;
        }
    }

    /// <summary>
    /// Every condition must hold for true. The ball moves toward +z, is more than √30 ≈ 5.5 units
    /// from startPos horizontally, and is above 3 minus its radius. It is within 22 units of the
    /// door in z (also true once past it) and within 15 in x. It reaches the door's z no later than
    /// it would fall to that height. Its straight-line path hits y = 0 beyond the door, or it is
    /// still rising.
    /// </summary>
    bool needDrop(Vector3 vel, Vector3 movedDis, Vector3 ballPos){
        if(vel.z > 0f && movedDis.sqrMagnitude > 30f){
            if(myTrans.position.y > 3f - _ballRadius){
                if((_doorTrans.position.z - ballPos.z) < 30f - 8f){
                    if(Mathf.Abs(ballPos.x - _doorTrans.position.x) < 15f){
                        // This is the time to cover the z gap at the current z speed; vz is
                        // positive here.
                        float time = (_doorTrans.position.z - myTrans.position.z) / vel.z;
                        float h = myTrans.position.y - _doorTrans.position.y;
                        float dropTime = getDropPoint(3f - _ballRadius).reachTime;
                        if(time <= dropTime){
                            float dis = -1f;
                            _ray.direction = _rig.velocity;
                            _ray.origin = myTrans.position;
                            // When the ray points upward, the hit distance comes back negative.
                            // That is how a rising ball passes the check at 135.
                            _plane.Raycast(_ray, out dis);
                            Vector3 p = _ray.GetPoint(dis);
                            if(p.z > _doorTrans.position.z || dis < 0f){
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }
    public float realGravity{ get { return _realGravity; } }

    /// <summary>
    /// Solves y0 + vy·t − 7t² = y, doubled to −14t² + 2vy·t + 2(y0 − y) = 0, and keeps the larger
    /// root. For example, y0 = 5, vy = 0, y = 2.9 gives delta 235.2 and roots ±0.548, so reachTime
    /// is 0.548 s. There is no real root, and the time is 0, when the ball is below y and cannot
    /// rise to it.
    /// </summary>
    public BallDropPoint getDropPoint(float y){
        float target_accel = -14f;
        float reachTime = 0f;
        float dis = myTrans.position.y - y;
        float a = target_accel;
        float b = _rig.velocity.y * 2f;
        float c = dis * 2f;
        float delta = b * b - 4 * a * c;
        if(delta < 0f){
            reachTime = 0f;
        }else if(delta == 0f){
            reachTime = (-b) / 2f * a;
        }else{
            float t1 = (-b + Mathf.Sqrt(delta)) / 2f / a;
            float t2 = (-b - Mathf.Sqrt(delta)) / 2f / a;
            reachTime = Mathf.Max(t1, t2);
        }
        
        // The horizontal position is extrapolated with the last measured acceleration held
        // constant over reachTime.
        Vector3 accel_no_y = deltaVel / deltaTime;
        accel_no_y.y = 0f;
        Vector3 vel_no_y = _rig.velocity;
        vel_no_y.y = 0f;
        Vector3 pp = myTrans.position;
        pp.y = y;
        pp = pp + reachTime * vel_no_y + 0.5f * accel_no_y * reachTime * reachTime;

        _dropPoint.pos = pp;
        _dropPoint.reachTime = reachTime;
        return _dropPoint;
    }

    void OnCollisionEnter(Collision collision){
        if(GameSession.isReplay){
            return;
        }
        // Every contact of one collision runs the whole block, so the damping can stack. For
        // example, two net contacts scale velocity by 0.2 × 0.2.
        foreach (ContactPoint contact in collision.contacts) 
        {
            if(contact.otherCollider.gameObject.layer == groundLayer){
                grounded = true;
                _rig.angularVelocity *= 0.5f;
                // Ground volume follows the vertical impact speed, for example 20 / 40 = 0.5,
                // capped at 0.8.
                float vol = Mathf.Clamp(Mathf.Abs(collision.relativeVelocity.y) / 40f, 0f, 0.8f);
                SoundManager.playSound(SoundManager.instance.groundHitBallSound, 0f, vol, 1f);
                if(ReplayManager.instance != null){
                    // The event is stamped with the index of the last recorded replay frame.
                    ReplayManager.instance.addEvent(new ReplayEventData(SkylineEventTypes.SOUND, ReplayManager.data.frames.Count - 1, "groundHitBallSound", vol));
                }
            }
            // Base volume is the impact speed over 20, kept between 0.1 and 1; for example, 10
            // gives 0.5.
            float vol2 = Mathf.Clamp(collision.relativeVelocity.magnitude / 20f, 0.1f, 1f);
            if(contact.otherCollider.gameObject.CompareTag("door")){
                // A head-on hit (|dot| 1) scales the volume by 1.1, and a glancing one (dot 0) by
                // 0.3.
                float dot = Vector3.Dot((contact.point - _myTrans.position).normalized, _rig.velocity.normalized);
                vol2 *= 0.3f + Mathf.Abs(dot) * 0.8f;
                GameSession.instance.hitDoor = true;
                GameSession.instance.hitDoorOrKeeperTime = Time.time;
                _rig.angularVelocity *= 0.3f;
                SoundManager.playSound(SoundManager.instance.barHitBallSound, 0f, vol2, 1f);
                if(ReplayManager.instance != null){
                    ReplayManager.instance.addEvent(new ReplayEventData(SkylineEventTypes.SOUND, ReplayManager.data.frames.Count - 1, "barHitBallSound", vol2 * 0.6f));
                }
                GameSession.instance.offsidePlayers.Clear();
            }else if(contact.otherCollider.transform.root.CompareTag("player")){
                _rig.angularVelocity *= 0.2f;
                // The 20% speed loss is skipped within 0.65 s of a door or keeper hit, so a fresh
                // rebound keeps its pace.
                if(Time.time - GameSession.instance.hitDoorOrKeeperTime > 0.65f)
                    _rig.velocity *= 0.8f;
                SoundManager.playSound(SoundManager.instance.bodyHitBallSound, 0f, vol2 * 0.5f, 1f);
                APlayer playerCom = contact.otherCollider.GetComponentInParent<APlayer>();
                // Only players whose isFriend is false log the sound event and set the session hit
                // flags.
                if(ReplayManager.instance != null && playerCom != null && playerCom.isFriend == false){
                    ReplayManager.instance.addEvent(new ReplayEventData(SkylineEventTypes.SOUND, ReplayManager.data.frames.Count - 1, "bodyHitBallSound", vol2 * 0.5f));
                }
                if(playerCom !=null && playerCom.isFriend == false){
                    GameSession.instance.hitPlayer = true;
                    GameSession.instance.lastHitBallPlayer = playerCom.gameObject;
                    GameSession.instance.offsidePlayers.Clear();
                }
                
            }else if(contact.otherCollider.transform.root.CompareTag("keeper")){
                _rig.angularVelocity *= 0.2f;
                _rig.velocity *= 0.6f;
                GameSession.instance.hitDoorOrKeeperTime = Time.time;
                GameSession.instance.hitKeeper = true;
                GameSession.instance.offsidePlayers.Clear();
                APlayer keeper = contact.otherCollider.GetComponentInParent<APlayer>();
                if(keeper != null){
                    GameSession.instance.lastHitBallPlayer = keeper.gameObject;
                }
                SoundManager.playSound(SoundManager.instance.keeperHitBallSound, 0f, vol2 * 0.8f, 1f);
                if(ReplayManager.instance != null){
                    ReplayManager.instance.addEvent(new ReplayEventData(SkylineEventTypes.SOUND, ReplayManager.data.frames.Count - 1, "keeperHitBallSound", vol2 * 0.8f));
                }
            }else if(contact.otherCollider.gameObject.CompareTag("net")){
                float dot = Vector3.Dot((contact.point - _myTrans.position).normalized, _rig.velocity.normalized);
                vol2 *= Mathf.Abs(dot) * 0.3f + 0.7f;
                _rig.angularVelocity *= 0.15f;
                _rig.velocity *= 0.2f;
                // After the 80% cut, a falling ball has its downward speed doubled. For example,
                // vy −5 becomes −1, then −2, so it drops off the net.
                if(_rig.velocity.y < 0f){
                    _rig.velocity = new Vector3(_rig.velocity.x, _rig.velocity.y * 2f, _rig.velocity.z);
                }
                SoundManager.playSound(SoundManager.instance.netHitBallSound, 0f, vol2 * 0.35f, 1f);
                if(ReplayManager.instance != null){
                    ReplayManager.instance.addEvent(new ReplayEventData(SkylineEventTypes.SOUND, ReplayManager.data.frames.Count - 1, "netHitBallSound", vol2 * 0.25f));
                }
            }else if(contact.otherCollider.gameObject.CompareTag("model")){
                GameSession.instance.hitModel = true;
                _rig.angularVelocity *= 0.2f;
                SoundManager.playSound(SoundManager.instance.modelHitBallSound, 0f, vol2, 1f);
                if(ReplayManager.instance != null){
                    ReplayManager.instance.addEvent(new ReplayEventData(SkylineEventTypes.SOUND, ReplayManager.data.frames.Count - 1, "modelHitBallSound", vol2));
                }
            }
        }
    }

    void OnTriggerEnter(Collider other){
        if(GameSession.isReplay){
            return;
        }
        // The camera check runs on every trigger, before the goal and boundary tags are tested.
        CheckIsGameOver.instance.checkIsOutOfCam();
        if(other.gameObject.CompareTag("goal") && !GameSession.instance.isLose){
            GameSession.instance.isWin = true;
        }else if(other.gameObject.CompareTag("boundary") && !GameSession.instance.isWin && !GameSession.instance.isLose){
            // The boundary loses the shot, unless win or lose is already set. Past the door's z it
            // also records an out over the baseline and where it happened.
            if(myTrans.position.z > GameConfig.doorPos.z){
                GameSession.instance.isOutBaseLine = true;
                GameSession.instance.outBaseLinePos = myTrans.position;
            }
            GameSession.instance.isLose = true;
        }
    }

    void OnCollisionExit(Collision collisionInfo) {
        // Leaving any collider on the ground layer clears the flag that OnCollisionEnter sets per
        // ground contact.
        if(collisionInfo.transform.gameObject.layer == groundLayer){
            grounded = false;
        }
    }

    /// <summary>
    /// This is the full 3D distance from startPos, read through the cached transform field.
    /// </summary>
    public float movedDis{ get { return Vector3.Distance(_myTrans.position, startPos); } }
}
