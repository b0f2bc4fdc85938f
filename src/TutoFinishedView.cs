/*
 * Creates the tutorial-finished popup from a prefab; on Start it plays a sound and shows the win
 * particles under the effect camera.
 */
using UnityEngine.SceneManagement;
using UnityEngine;


public class TutoFinishedView : MonoBehaviour {



    public static TutoFinishedView create(){
        GameObject prefab = Resources.Load<GameObject>("ui/league/TutoFinishedView");
        GameObject go = Instantiate<GameObject>(prefab);
        TutoFinishedView view = go.GetComponent<TutoFinishedView>();
        return view;
    }

    // Use this for initialization
    void Start(){
        SoundManager.playSound(SoundManager.instance.dong);
        GameObject.FindGameObjectWithTag("EffectCamera").GetComponentInChildren<WinParticle>().show();
    }

    public void onOk(){
        SoundManager.playSound(SoundManager.instance.btnClickSound);
        // Current league data is cleared before LeagueScene loads, so the league screen starts
        // without it.
        CookieForLeague.clearCurrentLeagueData();
        SceneManager.LoadScene("LeagueScene");
    }
}
