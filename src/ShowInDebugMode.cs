using UnityEngine;

public class ShowInDebugMode : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Always hides the object on Start; no condition is checked here.
        gameObject.SetActive(false);
    }

}
