using UnityEngine;

public class ScrollBg : MonoBehaviour {

	MeshRenderer render;
	Material mat;

	Vector2 vec = new Vector2 ();

	// Use this for initialization
	void Start () {
		render = GetComponent<MeshRenderer> ();
		mat = render.material;
		// Sorting layer name must exist in project settings, or the renderer falls back to the
		// default layer.
		render.sortingLayerName = "tuto";
	}

	string t = "_MainTex";
	
	// Update is called once per frame
	void Update () {
		// Moves diagonally at 0.0165 UV per second, so one full texture wrap takes about 60 s.
		vec.y -= Time.deltaTime * 0.0165f;
		vec.x += Time.deltaTime * 0.0165f;
		mat.SetTextureOffset (t, vec);
	}
}
