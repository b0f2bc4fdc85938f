using UnityEngine;

public partial class GetPassRange : MonoBehaviour {

 
	GameObject target;

	public float spd = 100f;

    private bool _hiding;

    void Start () {

        show();
        // Calls Update right away so the marker is placed on the target before the first frame
        // draws.
        Update();
	}

	public static GetPassRange create(GameObject target) {
		var prefab = Resources.Load<GameObject>("prefabs/GetPassRange");
		var go = GameObject.Instantiate (prefab);
        var w = go.GetComponent<GetPassRange> ();
		w.target = target;
        return w;
	}

	void Update () {
        // Hides once a shot is taken but keeps following the target.
        if (GameSession.instance.shooted)
        {
            hide();
        }

        // The marker destroys itself when its target is gone.
        if (target == null) {
			Destroy (gameObject);
			return;
		}
		transform.position = target.transform.position + Vector3.up * 0.2f;
		transform.Rotate(new Vector3(0, spd * Time.deltaTime, 0));
	}
}
