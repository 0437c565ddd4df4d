/*
 * Holds a serialized list of pivot objects; Start and Update do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class DLFPivotsContaner : MonoBehaviour {

	public List<GameObject> mPivots;

	void Start () {
	
	}
	

	void Update () {
	
	}
}
