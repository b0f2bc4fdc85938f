using UnityEngine;
using DG.Tweening;

public class MatchEventRender : ARender
{

	public MatchEventRender ()
	{				
	}

	/// <summary>
	/// Needs children "Panel" and "Panel/goalAttempt" under this transform. The shake lasts 1.15
	/// seconds with strength 15 and vibrato 40.
	/// </summary>
	private void onUseGoalAttempt ()
	{
		transform.Find ("Panel").GetComponent<UnityEngine.UI.Image> ().color = new Color (0f, 1f, 0f, 1f);
		transform.Find ("Panel/goalAttempt").GetComponent<UnityEngine.UI.Image> ().color = Color.white;
		transform.Find ("Panel").DOShakePosition (1.15f, 15, 40, 90, false);	
	}
}
