using UnityEngine;
using DG.Tweening;

public class CameraControlForConnor : MonoBehaviour {
    public GameObject door;
    public GameObject ball;


    private Camera m_Camera;
    private float toDoorDis = 3;


    void Awake() {
        m_Camera = GetComponentInChildren<Camera>();
    }


    void Start() {

        SetStartPositionAndSize();
    }

    public void SetStartPositionAndSize() {
        float worldWidth = m_Camera.orthographicSize * m_Camera.aspect * 2;

        float disZ = door.transform.position.z - (worldWidth / 2 - toDoorDis);

        transform.position = new Vector3(transform.position.x, transform.position.y, disZ);
    }
}
