/*
 * Sits just above the top edge of effectCam's view and activates its particle child once when a
 * league session is won on a level that is not pass or dribble. It turns itself off in other modes
 * and in replays.
 */
using UnityEngine;

public class WinParticle : MonoBehaviour
{
	public Camera effectCam;
	bool _isGoal;

	void Start()
	{
		this.transform.position = new Vector3(0, effectCam.orthographicSize + 0.1f, 1f);
		transform.Find("particle").gameObject.SetActive(false);

		if (GameSession.mode != GameMode.LEAGUE) {
			this.enabled = false;
		}
		if (GameSession.isReplay) {
			this.enabled = false;
		}
	}

	
	void Update()
	{
		if (!_isGoal && GameSession.instance.isWin && !LevelManager.instance.getDataByLevel(GameSession.level).isPassOrDribble) {
			show();
			_isGoal = true;
		}
	}

	public void show()
	{
		transform.Find("particle").gameObject.SetActive(true);
	}
}
