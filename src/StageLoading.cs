/*
 * Loading overlay created from a prefab. The message passed to `create` is shown in `Start` only
 * if it is non-empty, while `updateMsg` sets the text at once.
 */
using UnityEngine;
using UnityEngine.UI;
public class StageLoading : MonoBehaviour {
	public Text txt;

    public static StageLoading create(string msg=""){
		GameObject org=Resources.Load<GameObject>("ui/StageLoading");
		GameObject go=GameObject.Instantiate(org);
		StageLoading sl=go.GetComponent<StageLoading>();
		sl.msg=msg;
		return sl;
	}
	string msg;
	void Start () {
		if(!string.IsNullOrEmpty(msg)){
			txt.text=msg;
		}
	}

	public void updateMsg(string msg){
		txt.text=msg;
	}
}
