public class RetireView : UnityEngine.MonoBehaviour
{
    public RetireView()
    {
    }

    /// <summary>
    /// Instantiates the Resources prefab and returns the RetireView on the clone, so the prefab
    /// root must carry this component.
    /// </summary>
    public static RetireView create()
    {
        UnityEngine.GameObject loadRes = UnityEngine.Resources.Load<UnityEngine.GameObject>("ui/league/RetireView");
        UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(loadRes);
        return gameObject.GetComponent<RetireView>();
    }

    private void Start()
    {
        base.transform.Find("Panel/Text").GetComponent<UnityEngine.UI.Text>().text = this.getStr();
    }

    private string getStr()
    {
        TotalLeagueRecordInfo recordVo = StatisticsUtil.getTotalRecordInfo();
        // Arguments go in the order champions, goals, assists, topScorers; the "retire_1" text
        // must use its placeholders in that order.
        return LM.getText("retire_1", new object[]
        {
            recordVo.champions,
            recordVo.goals,
            recordVo.assists,
            recordVo.topScorers
        });
    }

    public void close()
    {
        base.GetComponentInChildren<UIZoomEffect>().hide(true);
    }
}
