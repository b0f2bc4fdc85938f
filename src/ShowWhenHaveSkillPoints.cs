public class ShowWhenHaveSkillPoints : UnityEngine.MonoBehaviour
{
    public ShowWhenHaveSkillPoints()
    {
    }

    private void Start()
    {
        // Hides this object once at Start when enableSkills is zero or less; nothing here shows it
        // again.
        if (StatisticsUtil.enableSkills <= 0)
        {
            base.gameObject.SetActive(false);
        }
    }

    private LeagueStatusVO vo;

    private string key = "addSkillPointsTuto";
}
