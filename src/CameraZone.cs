/*
 * Outlines, with yellow debug lines, the patch of ground this camera sees, both in edit mode and
 * in play mode inside the editor. Each viewport corner is cast onto the plane y=0 and the corners
 * are joined in order, and one more line runs from the view centre to the top edge.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraZone : MonoBehaviour {

	public GameObject door;

	void Start () {
	
		// Outside the editor the component disables itself, so the outline is only drawn while
		// working in the editor.
		if(!Application.isEditor){
			enabled=false;
		}

	}

	void OnValide(){
		if(gameObject.GetComponent<Camera>()!=null){
			Update();
		}
	}

	void Update () {

		Vector3 center = viewPortToWorldPos(new Vector3(0.5f,0.5f,0f));

		Vector3 leftDown = viewPortToWorldPos(new Vector3(0f,0f,0.0f));
		Vector3 leftUp = viewPortToWorldPos(new Vector3(0f,1.0f,0f));
		Vector3 rightUp = viewPortToWorldPos(new Vector3(1.0f,1.0f,0f));
		Vector3 rightDown = viewPortToWorldPos(new Vector3(1.0f,0f,0f));

		Vector3[] positions=new Vector3[]{leftDown,leftUp,rightUp,rightDown,leftDown};
	
		Debug.DrawLine(positions[0],positions[1],Color.yellow);
		Debug.DrawLine(positions[1],positions[2],Color.yellow);
		Debug.DrawLine(positions[2],positions[3],Color.yellow);
		Debug.DrawLine(positions[3],positions[4],Color.yellow);

		Debug.DrawLine(viewPortToWorldPos(new Vector3(0.5f, 0.5f, 0f)),viewPortToWorldPos(new Vector3(0.5f, 1f, 0f)),Color.yellow);
	}

	/// <summary>
	/// Intersects the viewport ray with the horizontal plane through the origin and returns the hit
	/// point; for example, (0.5,0.5) gives the ground point at the middle of the view.
	/// </summary>
	Vector3 viewPortToWorldPos(Vector3 viewPort){

		Ray ray=gameObject.GetComponent<Camera>().ViewportPointToRay(viewPort);

		Plane p = new Plane(Vector3.up,Vector3.zero);
		float enter=-1;
		p.Raycast (ray,out enter);
		return  ray.GetPoint (enter);
	}

	
}
