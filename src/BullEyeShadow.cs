/*
 * Keeps a flat shadow object under this object when dynamic shadows are off. Start spawns it from
 * the prefab, and LateUpdate sets its ground position and width each frame. The enable, disable,
 * destroy and shadowEnable paths show, hide or remove it along with this object.
 */
using UnityEngine;

public class BullEyeShadow : MonoBehaviour {
    public GameObject shadowPrefab;
    private GameObject _shadow;
    private Material _shadowMat;
    private Plane _plane;

    private Ray _ray = new Ray();
    private float offsetZ = -0.3f;

    // Use this for initialization
    void Start() {

        if (GameConfig.useDynamicShadow) {
            // Only this component is removed, so no shadow copy is ever made when dynamic shadows
            // are on.
            Destroy(this);
            return;
        }
        _shadow = Instantiate(shadowPrefab) as GameObject;
        _plane = new Plane(Vector3.up, Vector3.zero);

        // Places the shadow right away instead of leaving it at the prefab's spawn position until
        // the first LateUpdate.
        LateUpdate();
    }

    void LateUpdate() {
        if (_shadow == null) {
            return;
        }
        // The shadow is held at height 0.1 and shifted 0.3 toward negative Z from this object.
        _shadow.transform.position = new Vector3(transform.position.x,
                                                 0.1f,
                                                 transform.position.z + offsetZ);

        // Width is 0.8 of the parent's X scale, so a parent X scale of 2 gives 1.6; this needs a
        // parent.
        _shadow.transform.localScale = new Vector3(transform.parent.localScale.x * 0.8f, 1, 1);
    }

    void OnEnable() {
        if (_shadow != null) {
            _shadow.SetActive(true);

        }
    }

    void OnDisable() {
        if (_shadow != null) {
            _shadow.SetActive(false);
        }
    }

    public bool shadowEnable {
        set {
            if (_shadow != null) {
                _shadow.SetActive(value);
            }
        }
    }
    void OnDestroy() {

        if (_shadow != null) {
            Destroy(_shadow);
        }
        _shadow = null;
    }
}
