/*
 * Invokes the assigned callback on Escape with a click sound and, by default, then turns itself
 * off so that it fires only once.
 */
using UnityEngine;
using UnityEngine.Events;

public class BackWhenClickESC : MonoBehaviour {
	[SerializeField]
	public UnityEvent callBack;
	public bool disableWhenESC=true;
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Escape is ignored while the parent canvas is disabled or an alert is showing.
			if(GetComponentInParent<Canvas>()!=null&&!GetComponentInParent<Canvas>().enabled){
				return;
			}
			if(Alert.instance!=null){
				return;
			}
		
			if(callBack!=null){
				callBack.Invoke();
				SoundManager.playSound(SoundManager.instance.btnClickSound);
			}
			if(disableWhenESC){
				callBack=null;
				enabled=false;
			}
		}
	}
}
