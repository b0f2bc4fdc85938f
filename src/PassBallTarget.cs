/*
 * Marker that hangs 3 units above a target object and turns in the horizontal plane to face the
 * active camera. It grows in when it starts, then shrinks and destroys itself once GameSession
 * reports the end.
 */
using UnityEngine;
using DG.Tweening;

public class PassBallTarget : MonoBehaviour {

    public Transform targetTrans;
    Transform _myTrans;
    public static PassBallTarget create(GameObject target)
    {
        GameObject go = Resources.Load<GameObject>("prefabs/PassBallTarget");
        GameObject g = Instantiate(go);
        PassBallTarget passScript = g.GetComponent<PassBallTarget>();
        passScript.targetTrans = target.transform;
        return passScript;
    }
    /// <summary>
    /// _myTrans is set before the direct Update call because Update uses it; that call places the
    /// marker before the tween starts.
    /// </summary>
    void Start () {
        _myTrans = transform;
        
        Update();
       
        transform.localScale = Vector3.one * 0.02f;
        transform.DOScale(1, 1f).SetEase(Ease.OutBack); ;

    }
    private bool _end;
    void Update () {
        _myTrans.position = targetTrans.position + Vector3.up * 3.0f;
        Vector3 fr = InitScene.instance.enableCam.transform.position- _myTrans.position;
        fr.y = 0;
        _myTrans.forward = fr.normalized;

        // _end makes the shrink tween start only once.
        if (!_end && GameSession.instance.isEnd) {
            _end = true;
            transform.DOScale(0.01f, 0.5f).SetEase(Ease.InBack).OnComplete(()=> {
                UnityEngine.Object.Destroy(gameObject);
            });
        }
    }
    void destroySelf() { 
        UnityEngine.Object.Destroy(gameObject);
    }
}
