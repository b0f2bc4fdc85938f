/*
 * On Start, except during replays, opens the first tutorial image when the current level's data
 * has tuto equal to 1.
 */
using UnityEngine;


public class TutoListener : MonoBehaviour {

	// Use this for initialization
	void Start () {

        if(GameSession.isReplay){
            return;
        }

        int tuto = LevelManager.instance.getDataByLevel(GameSession.level).tuto;

        if(tuto == 1){
            TutoImageView.create(0);
        }
		
        
	}
	
	
}
