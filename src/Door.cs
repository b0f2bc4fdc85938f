/*
 * Holds the goal's width and height as shared constants.
 */
using UnityEngine;

public class Door : MonoBehaviour {
    public const float doorW = 7.33f;
    public const float doorH = 3f;
    void Start() {
    }
}
