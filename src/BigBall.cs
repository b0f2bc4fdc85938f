/*
 * Animates a 2D sprite ball inside an orthographic camera view. OnEnable places it on the side
 * opposite the last ball's horizontal velocity, at a height taken from the 3D ball. It sets its
 * speed from the last shot, the level data and the volley skill. Start runs one updatePos, then
 * lets Update apply gravity and floor bounces each frame. Each move also spins the sprite, slides
 * and scales the shadow, and sets isOut once the ball is fully past the left or right edge.
 */
using UnityEngine;
using System.Collections;

public class BigBall : MonoBehaviour {

    public Camera cam;

    private float _camW;
    private float _camH;

    private float _bottom;

    public float ballRadius;

    public GameObject shadow;
    private GameObject _ballSprite;

    private Vector3 spd = new Vector3();

    bool _begin;
    public bool isOut;

    private Vector2 posRatio = new Vector2();
    // Use this for initialization
    IEnumerator Start () {
        updatePos();
        yield return 0.15f;
        _begin = true;
    }

    protected LevelData levelData{
        get{
            return LevelManager.instance.getDataByLevel(GameSession.level);
        }
    }
    void OnEnable(){
        _ballSprite = transform.Find("sprite").gameObject;
        _camW = cam.orthographicSize * 2f * cam.aspect;
        _camH = cam.orthographicSize * 2f;
        ballRadius = _ballSprite.GetComponent<SpriteRenderer>().bounds.size.y / 2f;
        // The floor sits 40% of the view height below the camera's centre.
        _bottom = cam.transform.localPosition.y - _camH * 0.4f;

        float maxSpd = BigBallSpdUtil.getMaxSpd();
        float minSpd = 3.8f;

        GameObject ball = GameObject.FindGameObjectWithTag("ball");
        float ballR = ball.GetComponent<MeshRenderer>().bounds.size.y / 2f;
        

        posRatio.x = (Random.Range(0f, 1f) > 0.5f) ? 1f : -1f; //-1: left  1: right
        // A nonzero last velocity overrides the random side, so the ball enters against the
        // earlier motion.
        if(GameSession.instance.lastBallVel.x > 0f){
            posRatio.x = -1f;
        }else if(GameSession.instance.lastBallVel.x < 0f){
            posRatio.x = 1f;
        }

        // Height fraction is the 3D ball's bottom over 3, capped at 0.5. For example, a bottom at
        // 1.2 gives 0.4.
        posRatio.y = Mathf.Clamp((ball.transform.position.y - ballR) / 3f, 0f, 0.5f);

        float vXZ = Vector3.ProjectOnPlane(GameSession.instance.lastBallVel, Vector3.up).magnitude;
        // Lerp clamps its factor, so a horizontal speed of 15 or more gives maxSpd. For example,
        // 7.5 with maxSpd 6.5 gives 5.15.
        float spd = Mathf.Lerp(minSpd, maxSpd, vXZ / 15f);
        if(GameSession.instance.isPlayerNotShooted && levelData.ballComeTime != 0f){
            spd = maxSpd / levelData.ballComeTime;
        }else if(GameSession.instance.lastAction == SBallAction.ShotOut){
            spd = maxSpd * 0.9f;
        }

        float ratio = 1f;
        ratio = 1f + SKillDataUtil.vollyRatio;

        // Volley skill slows the ball; a ratio of 0.25 divides the speed by 1.25.
        spd /= ratio;

        float realSpd = Mathf.Clamp(spd, minSpd, maxSpd);
        // The ball always heads toward the opposite side from the one where it starts.
        if(posRatio.x > 0f){
            this.spd.x = -realSpd;
        }else{
            this.spd.x = realSpd;
        }
        if(GameSession.instance.lastBallVel.y > 0f){
            // Only a rising last shot gives an upward start, 1/190 of it, kept in 0.03…0.1.
            this.spd.y = Mathf.Clamp(GameSession.instance.lastBallVel.y / 190f, 0.03f, 0.1f);
        }
        if(levelData.isBallStatic && GameSession.instance.isPlayerNotShooted){
            posRatio = new Vector2();
            this.spd = Vector3.zero;
        }

        // Height runs from resting on the floor up toward 60% of the view height, by the height
        // fraction.
        float posY = _bottom + ballRadius + (_camH * 0.6f - _bottom) * posRatio.y;
        this.transform.localPosition = new Vector3(cam.transform.localPosition.x + _camW / 2f * posRatio.x, posY, 0f);
    }
    
    // Update is called once per frame
    void Update () {
        if(!_begin){
            return;
        }
        updatePos();
    }

    void updatePos(){
        isOut = false;
        Vector3 pp = transform.localPosition;
        
        // Gravity is 10 units/s², and each floor hit returns 80% of the vertical speed.
        spd.y -= Time.deltaTime * 10f;
        pp += spd * Time.deltaTime;

        float bottom = _bottom + ballRadius;
        if(pp.y < bottom){
            pp.y = bottom;
            spd.y *= -0.8f;
        }
        // The position is written only while speed exceeds 0.02, so a nearly stopped ball stays
        // put.
        if(spd.magnitude > 0.02f){
            transform.localPosition = pp;
        }
        // Out means the whole sprite lies beyond ±half the view width plus its radius, about local
        // x = 0.
        if(pp.x < -_camW / 2f - ballRadius || pp.x > _camW / 2f + ballRadius) {
            isOut = true;
        }

        // Spin follows horizontal speed but never drops below 1 in size unless the speed is
        // exactly zero.
        float rot = -spd.x * 0.6f;
        if(rot > 0f && rot < 1f){
            rot = 1f;
        }else if(rot < 0f && rot > -1f){
            rot = -1f;
        }
        _ballSprite.transform.Rotate(Vector3.forward, rot * Time.deltaTime * 60f);
        shadow.transform.localPosition = new Vector3(pp.x, _bottom, 0f);
        // The shadow shrinks by 20% when the ball is a full view height above the floor.
        float scale = 1f - (pp.y - _bottom) / _camH * 0.2f;
        shadow.transform.localScale = Vector3.one * scale;
    }
}
