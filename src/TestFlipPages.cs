/*
 * Gives the child list five items, waits one frame, then sets the child flipper's current index to
 * 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestFlipPages : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
        GetComponentInChildren<SimpleVList>().dataProvider = new List<object>{1,2,3,4,5};

        yield return null;

        GetComponentInChildren<ViewFlipper>().currentRenderDex = 0;



        yield return null;

	}
	
	
}
