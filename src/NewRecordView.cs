using UnityEngine;
using DG.Tweening;

public class NewRecordView : MonoBehaviour {

	public static NewRecordView create()
	{
		GameObject uiRes = Resources.Load<GameObject>("ui/NewRecordView");
		GameObject go = GameObject.Instantiate(uiRes) as GameObject;
		return go.GetComponent<NewRecordView>();
	}

	void Start () {
		// The view removes itself after 3.5 seconds.
		SoundManager.playSound(SoundManager.instance.newRecord,0,1,1);
		Destroy(gameObject,3.5f);
	}
}
