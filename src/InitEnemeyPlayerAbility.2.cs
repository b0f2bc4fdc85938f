/*
 * Copies three reaction tunables (reactTime, taclePassReactTime, taclePassReactDis) from
 * BuffManager into an EnemeyPlayerAI. When no BuffManager instance exists, it only logs and leaves
 * the defaults untouched.
 */
using UnityEngine;

public class InitEnemeyPlayerAbility {
	
	public virtual void InitEnemeyPlayerAI(EnemeyPlayerAI ai) {
		
		if( BuffManager.instance==null ){
			
			Debug.Log("阿强 无BuffManager类！");
			return;
		}else{
			
			Debug.Log ("阿强 BuffManager类已经就绪");
		}
		
		ai.reactTime = BuffManager.instance.GetAbilityValue("reactTime");
		ai.taclePassReactTime = BuffManager.instance.GetAbilityValue("taclePassReactTime");
		ai.taclePassReactDis = BuffManager.instance.GetAbilityValue("taclePassReactDis");
	}
}
