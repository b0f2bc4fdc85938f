/// <summary>
/// Two static kit values, one per side, shared across the program.
/// </summary>
public class LeagueClothesSession
{
	public static int myKit;

	public static int enemeyKit;

	public LeagueClothesSession()
	{
	}
}
