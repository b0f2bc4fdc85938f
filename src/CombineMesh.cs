/*
 * At start, pairs every MeshFilter's shared mesh, this object's own included, with its
 * local-to-world matrix in a CombineInstance array, one entry per filter.
 */
using UnityEngine;

public class CombineMesh : MonoBehaviour {

		// Use this for initialization
		void Start () {
				MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter> ();
				CombineInstance[] combine = new CombineInstance[meshFilters.Length];
				for (int i=0; i<meshFilters.Length; i++) {
						combine [i].mesh = meshFilters [i].sharedMesh;
						combine [i].transform = meshFilters [i].transform.localToWorldMatrix;
				}

		}
}
