/// <summary>
/// Switches to PlayerRestAI on reset; speed is drawn from 6–7 when GameSession.isLose, otherwise
/// from 5–6.
/// </summary>
public class SlideTacleAIForDribbling : SlideTacleAI
{
	public SlideTacleAIForDribbling()
		: base()
	{
	}

	protected override void resetAI()
	{
		PlayerRestAI playerRestAI = setAI<PlayerRestAI>();
	}

	protected override float getSpd()
	{
		if (GameSession.instance.isLose)
		{
			return UnityEngine.Random.Range(6f, 7f);
		}
		return UnityEngine.Random.Range(5f, 6f);
	}
}
