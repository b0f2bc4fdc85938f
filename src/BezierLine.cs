/*
 * When the level data enables it, lays a trail of bull's-eye targets along a Bezier curve from the
 * ball to a random posArr point. This waits one frame and 0.1 s, shows a one-time intro guarded by
 * a PlayerPrefs key, and places one eye every 0.03 s with a rising tick sound. _num counts the
 * placed eyes. Update shows the perfect effect once after a win, when the goals gained since Start
 * reach _num + 1.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class BezierLine : MonoBehaviour {
    public GameObject ball;
    public GameObject bullEyePrefab;
    public List<Transform> posArr;

    int _orgGoalNum;

    bool _shownEffect;
    int _num;

    string bullEyeAwardTuto = "bullEyeAwardTuto";

    void Start(){
        if(GameSession.isReplay){
            enabled = false;
            return;
        }
        StartCoroutine(showLine());
        _orgGoalNum = GameSession.goalNum;
    }

    IEnumerator showLine(){
        bool forceShow = false;
        yield return new WaitForEndOfFrame();
        if(GameSession.showBezier && !PlayerPrefs.HasKey(bullEyeAwardTuto)){
            BullEyeIntroView.create();
            PlayerPrefs.SetInt(bullEyeAwardTuto, 1);
        }
        yield return new WaitForSeconds(0.1f);
        if(!LevelManager.instance.getDataByLevel(GameSession.level).showBezier && !forceShow){
            enabled = false;
            yield break;
        }

        Vector3 p1 = ball.transform.position;
        Vector3 p2 = posArr[Random.Range(0, posArr.Count)].position;

        // The control point is the raw offset p2 − p1 stretched by 4/3 in x, 2.25 in y and 0.75 in
        // z. For example, (3, 1, 20) becomes (4, 2.25, 15). The third control point is the origin.
        Vector3 c = p2 - p1;
        c.x += c.x / 3f;
        c.y += c.y / 0.8f;
        c.z -= c.z / 4f;
        Bezier bezier = new Bezier(p1, c, Vector3.zero, p2);
        float dis = Vector3.Distance(p1, p2);
        // This gives one step per 2 units. The loop places num − 2 eyes, so a distance of 20 gives
        // 8 eyes at t = 0.1…0.8, and under 6 units gives none.
        int num = (int)(dis / 2f);

        Vector3 prePos = p1;

        for(int i = 1; i < num - 1; ++ i){
            Vector3 pos = bezier.GetPointAtTime(i * 1f / num);
            GameObject eye = (GameObject)GameObject.Instantiate(bullEyePrefab);
            eye.transform.position = pos;
            eye.GetComponentInChildren<BullEye>().canbeHitWhenNotGoal = true;
            Vector3 dir = pos - prePos;
            dir.y = 0f;
            Quaternion q = Quaternion.LookRotation(dir);
            eye.transform.localRotation = q;
            // Eyes shrink along the trail. With num 10, the first is 3.7 and the eighth is 1.6.
            eye.transform.localScale = Vector3.one * 3f * (num - i) / num + Vector3.one;
            prePos = pos;
            if(i % 2 == 0){
                SoundManager.playSound(SoundManager.instance.di, 0f, 0.75f, 1f + i * 0.003f);
            }
            yield return new WaitForSeconds(0.03f);
            // The count rises only after each eye is placed and its wait has passed.
            ++ _num;
        }
        GameSession.showBezier = false;
    }

    void Update(){
        if(GameSession.instance.isWin && !_shownEffect && (GameSession.goalNum - _orgGoalNum) >= (_num + 1)){
            GameObject effect = Resources.Load<GameObject>("prefabs/PerfectEffect");
            GameObject ect = (GameObject)GameObject.Instantiate(effect);
            ect.transform.position = Vector3.zero;
            _shownEffect = true;
            SoundManager.playSound(SoundManager.instance.perfect, 0f, 1f, 1f);
        }
    }
}
