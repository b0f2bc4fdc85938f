using UnityEngine;

public partial class RenderAppearEffect : MonoBehaviour {

	CanvasGroup _canvasGroup;
	// Use this for initialization
	void Start () {
		// Needs a CanvasGroup on the same object; alpha starts at 0 so appear() fades from
		// invisible.
		_canvasGroup = GetComponent<CanvasGroup>();
		_canvasGroup.alpha = 0;
		appear();
	}
}
