/*
 * Component holding a single public hitBall flag for other scripts.
 */
using UnityEngine;

public class TargetPlayerFlag : MonoBehaviour
{
	public bool hitBall;

}
