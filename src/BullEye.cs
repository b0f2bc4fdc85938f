/*
 * A bull's-eye trigger that reacts only to the ball after it is shot, and not after a loss. Trail
 * eyes (canbeHitWhenNotGoal) each add a goal on entry, are destroyed at once and show "+N". Other
 * eyes only set the session's hitBullEye flag once, when the ball enters moving toward +z. Later,
 * in LateUpdate after a win, they destroy themselves with hit effects, and in academy mode add a
 * rating effect chosen from the level's difficulty.
 */
using UnityEngine;

public class BullEye : MonoBehaviour {

    GameObject _ball;
    public GameObject hitEffect;

    public GameObject lifeAddEffectPrefab;
    int _startGoalNum;

    public int height = 1;
    public bool canbeHitWhenNotGoal;
    bool shownEffect;
    private string[] effectNames = new string[]{"GreatEffect", "GeniusEffect", "AmazingEffect", "CrazyEffect", "FantasticEffect", "EpicEffect", "WorldballEffect"};
    void Start () {
        _ball = GameObject.FindGameObjectWithTag("ball").gameObject;
        

        _startGoalNum = GameSession.goalNum;
    }

    void OnTriggerEnter(Collider other){
        if(GameSession.instance == null || GameSession.instance.shooted == false){
            return;
        }
        if(other.gameObject.tag != "ball" || GameSession.instance.isLose){
            return;
        }
        
        if(canbeHitWhenNotGoal){
            // N is the goals added since this eye's Start, so eyes on the same trail show a rising
            // count.
            GameSession.goalNum += 1;
            Destroy(transform.parent.gameObject);
            showEffect();
            int addNum = GameSession.goalNum - _startGoalNum;
            // Pitch falls as the count grows: 0.993 for +1, down to 0.8 at +30.
            SoundManager.playSound(SoundManager.instance.hitBullEye, 0f, 1f, 0.8f + (1f - addNum / 30f) * 0.2f);
            GameObject ef = (GameObject)GameObject.Instantiate(lifeAddEffectPrefab);
            ef.transform.position = transform.position;
            ef.GetComponent<TextMesh>().text = "+" + addNum;
        }else{
            if(GameSession.instance.hitBullEye == false){
                Vector3 ballDir = _ball.GetComponent<Rigidbody>().velocity;
                // A positive dot with world forward means the ball is moving toward +z.
                float dot = Vector3.Dot(Vector3.forward, ballDir);
                if(dot > 0f){
                    GameSession.instance.hitBullEye = true;
                    GameSession.goalNum += 1;
                }
            }
        }
    }

    void LateUpdate(){
        // shownEffect, set in showEffect, stops this from repeating in later frames.
        bool isEffectBefore = GameSession.instance.isWin && GameSession.instance.hitBullEye && shownEffect == false;
        if(isEffectBefore && canbeHitWhenNotGoal == false){
            if(GameSession.mode == GameMode.ACADEMY){
                ++ GameSession.hitBullEyeNum;
                showRateEffect(getRateEffectName());
            }
            Destroy(transform.parent.gameObject);
            showEffect();
            SoundManager.playSound(SoundManager.instance.hitBullEye, 0f, 1f, 1f);
            SoundManager.playSound(SoundManager.instance.perfect, 0f, 1f, 1f);
        }
    }

    void showRateEffect(string name){
        GameObject effect = Resources.Load<GameObject>("prefabs/" + name);
        GameObject ect = (GameObject)GameObject.Instantiate(effect);
        ect.transform.position = Vector3.zero;
    }

    string getRateEffectName(){
        LevelData level = LevelManager.instance.getDataByLevel(GameSession.level);
        bool b1 = true;
        // The touch point is far at more than 0.35 from centre. Fast means the level sets a ball
        // arrival time; high means this eye's height is 3.
        bool far = Mathf.Abs(GameSession.instance.touchPoint.x) > 0.35f;
        bool fast = level.ballComeTime > 0f;
        bool wind = level.wind > 0f;
        bool backBall = level.ballPos.z > 0.36f;
        bool backBall2 = level.ballPos.z > 0.5f;
        bool manyDefend = (level.playerWallNum > 3 || level.enemeys.Count > 0);
        bool closeKeeper = level.keeperDis <= 2.5f;
        bool high = height == 3;
        if(b1 && far && fast && backBall2 && manyDefend && closeKeeper && high){
            // The integer Random.Range excludes its upper bound, so the top tier picks index 5 or
            // 6, the middle 3 or 4 and the rest 0 to 2.
            return effectNames[Random.Range(5, 7)];
        }else if(b1 && backBall && manyDefend && height >= 2){
            return effectNames[Random.Range(3, 5)];
        }else{
            return effectNames[Random.Range(0, 3)];
        }
    }

    void showEffect(){
        GameObject effect = (GameObject)GameObject.Instantiate(hitEffect);
        effect.transform.position = transform.position;
        effect.transform.localRotation = transform.parent.localRotation;
        // The hit effect takes the parent's rotation and is removed after 2.5 s.
        Destroy(effect, 2.5f);
        shownEffect = true;
    }

}
