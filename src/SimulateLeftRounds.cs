/*
 * Plays the league's remaining rounds one after another behind a loading screen, then reports
 * back. create attaches the component to a new GameObject. Start records the starting round and
 * calls check. check either starts one round or, once past the last round, invokes the callback,
 * saves the league if any round ran, and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SimulateLeftRounds : MonoBehaviour {
    public static SimulateLeftRounds instance;
    Action callBack;
    StageLoading _loading;
    int _startRound;
    int maxRounds;
    bool anyChange;
    public SimulateLeftRounds() { }

    public static SimulateLeftRounds create(Action callBack) {
        SimulateLeftRounds go = new GameObject("SimulateLeftRounds").AddComponent<SimulateLeftRounds>();
        go.callBack = callBack;
        return go;
    }
    void Awake() {
        instance = this;
    }

    void Start() {
        _startRound = CookieForLeague.currentLeagueData.round;
        maxRounds = LeagueConfProxy.instance.maxRounds;
        _loading = StageLoading.create(LM.getText("simuEndSeason", "1%"));
        check();
    }

    void simuNextRound() {
        anyChange = true;
        LeagueStatusVO lvo = CookieForLeague.currentLeagueData;
        // The completion callback calls check again, so rounds chain one at a time until round
        // exceeds maxRounds.
        HandleEndOfRoundThread.run(null, lvo.round, () => {
            check();
        }, false, false);
        // Progress fraction: start 10, max 20 and current 15 give 0.5, shown as 50%.
        float per = (lvo.round - _startRound) * 1f / (maxRounds - _startRound);
        _loading.updateMsg(LM.getText("simuEndSeason", (int)(per * 100) + "%"));
    }

    void check() {
        LeagueStatusVO lvo = CookieForLeague.currentLeagueData;
        if (lvo.round <= maxRounds) {
            simuNextRound();
        } else {
            Debug.Log("++++++++++++++++  simulated to round " + lvo.round);
            if (callBack != null)
                callBack();
            if (anyChange) {
                CookieForLeague.saveCurrentLeague(true);
            }
            Destroy(gameObject);
        }
    }

    void OnDestroy() {
        callBack = null;
        if (_loading != null) {
            Destroy(_loading.gameObject);
        }
        instance = null;
    }
}
