using System.Collections.Generic;
using UnityEngine;

public class TestList : MonoBehaviour {

	// Use this for initialization
	void Start () {
        List<int> list = new List<int>{1,2,3};
        // The copy constructor gives list1 its own storage, so list ends as 1,20,3 and list1 as
        // 10,2,3.
        List<int> list1 = new List<int>(list);

        list1[0] = 10;
        list[1] = 20;

        Debug.Log("a");
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
