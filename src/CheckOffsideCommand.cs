/*
 * Marks team-mates standing beyond the furthest enemy as offside by writing them into the
 * session's offsidePlayers list, which is cleared first.
 */
using UnityEngine;

class CheckOffsideCommand{

	private GameObject ball;

	public CheckOffsideCommand(){
	}

	public void excute(GameObject ball){
	}

	private void checkOffside(){

		GameSession.instance.offsidePlayers.Clear ();

		float ballMinZ = ball.transform.position.z;

		float enemeyMinZ = getEnemeyMinZ ();

		// If the ball is level with or past the furthest enemy, nobody is offside and the list
		// stays empty.
		if (ballMinZ >= enemeyMinZ) {
			return;
		}

		for(int i=0;i<GameSession.instance.teamMates.Count;i++){
			if(GameSession.instance.HoldingBallTeamMate==GameSession.instance.teamMates[i]){
				continue;
			}


			// Example: furthest enemy at z 15 and ball at 12; a mate at 15.3 is added, but one at
			// 15.1 is within the 0.2 margin and is not.
			if(GameSession.instance.teamMates[i].transform.position.z>enemeyMinZ+0.2f){
				GameSession.instance.offsidePlayers.Add(GameSession.instance.teamMates[i]);
				Debug.Log("some player offside");
			}

			
		}

	}

	/// <summary>
	/// Returns the greatest enemy z, or 99999 when there are no enemies, a value no team-mate is
	/// placed beyond.
	/// </summary>
	private float getEnemeyMinZ(){
		LevelData data = LevelManager.instance.getDataByLevel (GameSession.level);

		if (GameSession.instance.enemeys.Count == 0) {
			return 99999;
		}

		float min = -100000;

		for(int i=0;i<GameSession.instance.enemeys.Count;i++){
			if(GameSession.instance.enemeys[i].transform.position.z>min){
				min=GameSession.instance.enemeys[i].transform.position.z;
			}
		}

		return min;
	}

}
