/// <summary>
/// Plain record of a player's name, goal and assist counts, and team.
/// </summary>
public class PlayerGoalAndAssitData
{
	public string name;

	public int goals;

	public int assist;

	public int team;

	public PlayerGoalAndAssitData()
	{
	}
}
