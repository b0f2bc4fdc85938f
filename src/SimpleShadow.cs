/*
 * Fake shadow. A shadow prefab is placed each `LateUpdate` on the y=0 plane directly beneath the
 * object. Dot mode scales and fades the shadow with height, while capsule mode shifts and
 * stretches it toward the object's tilt. The shadow object is shown, hidden and destroyed together
 * with this component.
 */
using UnityEngine;

public class SimpleShadow : MonoBehaviour {
	public GameObject shadowPrefab;
	GameObject _shadow;

	public float maxHeight=20;
	Material _shadowMat;
	Plane _plane;
	public bool isCapsule;
	float _tall;
	public bool needUpdateRotation;
	Ray _ray=new Ray();
	void Start() {
		if(GameConfig.useDynamicShadow){
			// Destroys only this component when dynamic shadows are in use, and `_shadow` is never
			// created.
			GameObject.Destroy(this);
			return;
		}
		_shadow=GameObject.Instantiate(shadowPrefab);
		_shadowMat=_shadow.GetComponentInChildren<MeshRenderer>().material;
		_plane=new Plane(Vector3.up,Vector3.zero);
		_tall=1.45f;
		// Runs once immediately so the shadow is placed before the first rendered frame.
		LateUpdate();
	}

	void LateUpdate() {
		if(isCapsule){
			setCapsuleShadow();
		}else{
			setDotShadow();
		}
	}

	void OnEnable() {
		if(_shadow!=null){
			_shadow.SetActive(true);
		}
	}

	void OnDisable() {
		if(_shadow!=null){
			_shadow.SetActive(false);
		}
	}

	public bool shadowEnable{
		set{
			if(_shadow!=null){
				_shadow.SetActive(value);
			}
		}
	}

	void setDotShadow(){
		_ray.origin=transform.position;
		_ray.direction=Vector3.down;
		float dis;
		_plane.Raycast(_ray,out dis);
		Vector3 p=_ray.GetPoint(dis);
		_shadow.transform.position=p+new Vector3(0,0.01f,0);
		float height=Mathf.Abs(_shadow.transform.position.y-transform.position.y);
		// Example: with `maxHeight` 20 and a height of 10, percent is 0.5, giving a scale and
		// alpha of 0.75. Only the upper bound is clamped.
		float percent=(maxHeight-height)/maxHeight;
		if(percent>1){
			percent=1;
		}
		_shadow.transform.localScale=(percent*0.5f+0.5f)*Vector3.one;
		_shadowMat.color=new Color(1,1,1,percent*0.5f+0.5f);
		if(needUpdateRotation){
			Vector3 e=transform.rotation.eulerAngles;
			Vector3 e1=_shadow.transform.localRotation.eulerAngles;
			e1.y=e.y;
			_shadow.transform.localRotation=Quaternion.Euler(e1);
			// The shadow's scale is multiplied by the object's x scale.
			_shadow.transform.localScale*=transform.localScale.x;
		}
	}

	void setCapsuleShadow(){
		_ray.origin=transform.position;
		_ray.direction=Vector3.down;
		float dis;
		_plane.Raycast(_ray,out dis);
		Vector3 p=_ray.GetPoint(dis);
		_shadow.transform.position=p+new Vector3(0,0.01f,0);
		// Projecting the up axis onto the ground makes the vector zero for an upright object,
		// giving a centred shadow with an x stretch of 1.2. Tilting the object shifts the shadow
		// toward the lean and lengthens it.
		Vector3 f=Vector3.ProjectOnPlane(transform.up,_plane.normal);
		_shadow.transform.position+=f;
		_shadow.transform.localScale=new Vector3((1+f.magnitude)*1.2f,1,1);
		// Rotation is skipped for a near-vertical object, where the projected vector is too short
		// to give `LookRotation` a usable direction.
		if(f.sqrMagnitude>0.01f){
			_shadow.transform.rotation=Quaternion.LookRotation(f)*Quaternion.Euler(new Vector3(0,90,0));
		}

	}
	void OnDestroy() {
		if(_shadow!=null){
			GameObject.Destroy(_shadow);
		}
		_shadow=null;
		
	}
}
