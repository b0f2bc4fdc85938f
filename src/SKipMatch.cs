public class SKipMatch : UnityEngine.MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        // Works only inside the editor.
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.S) && UnityEngine.Application.isEditor)
        {
            this.skip();
        }
    }

    public void skip()
    {
        // The simulated result keeps its score, but its player stats are overwritten: 2 goals, 0–5
        // assists, 0–2 dribbles and passes. Integer Random.Range excludes the upper bound.
        MatchResult matchResult = QuickSimulateMatchUtil.getResult(base.GetComponent<MatchSimulator>().myTeam, base.GetComponent<MatchSimulator>().enemeyTeam, 1);
        matchResult.assist = UnityEngine.Random.Range(0, 6);
        matchResult.playerGoals = 2;
        matchResult.dribbleSucess = UnityEngine.Random.Range(0, 3);
        matchResult.passSucess = UnityEngine.Random.Range(0, 3);
        // The result must be set before forceEnd.
        base.GetComponent<MatchSimulator>().result = matchResult;
        base.GetComponent<MatchSimulator>().forceEnd();
        base.transform.Find("Panel/bottom/continue").gameObject.SetActive(true);
        base.GetComponent<MatchSimulateView>().onContinue();
    }
}
