using System.Collections;
using DG.Tweening;
using UnityEngine;

public class FakeRunningPlayerAI : BaseAI
{
    public GameObject realPlayer;

    void Start()
    {
        showRealPlayer(false);
        GetComponent<BasePlayer>().disableAni = true;
        GetComponent<BasePlayer>().run();
        var levelData = LevelManager.instance.getDataByLevel(GameSession.level);
        // Random.Range(0,1.5) is never negative, so the side mostly follows the sign of ballPos.x;
        // a zero from either factor picks -1.
        var randomDir = Vector3.back + new Vector3((Random.Range(0f,1.5f)*levelData.ballPos.x)>0?1:-1, 0, 0); 
        // Distance scales with travel time, e.g. ballComeTime 2 starts the runner 7 units away
        // along the normalized back-and-side direction.
        transform.position = realPlayer.transform.position + (randomDir.normalized)*levelData.ballComeTime*3.5f;
        transform.rotation = Quaternion.LookRotation(realPlayer.transform.position - transform.position);

        realPlayer.transform.rotation = transform.rotation;
        transform.DOMove(realPlayer.transform.position - Vector3.forward*0.2f, levelData.ballComeTime).OnComplete(()=>{
            StartCoroutine(onArrive());
        }).SetEase(Ease.Linear).OnUpdate(onUpdate);
        // Physics is switched off so gravity and collisions can't fight the tween.
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Collider>().enabled = false;
    }

    void onUpdate()
    {
        realPlayer.transform.position = transform.position;
        var animationAI = GetComponentInChildren<SimpleAni>();
        realPlayer.GetComponentInChildren<SimpleAni>().forceSetAni(animationAI.currentAni, animationAI.currentFrame);
    }

    IEnumerator onArrive()
    {
        Destroy(gameObject, 0.03f);
        yield return null;
        showRealPlayer(true);
    }

    void showRealPlayer(bool value)
    {
        realPlayer.GetComponent<BasePlayer>().disableAni = true;
        if (!value)
        {
            realPlayer.GetComponentInChildren<SimpleAni>().playAni("invisible", false, null);
            realPlayer.GetComponent<SimpleShadow>().enabled = false;
        }
        else
            realPlayer.GetComponent<SimpleShadow>().enabled = true;
    }

    void qq()
    {
        StartCoroutine(onArrive());
    }
}
