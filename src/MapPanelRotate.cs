/*
 * A MonoBehaviour whose empty Start and Update give it no behaviour.
 */
using UnityEngine;

public class MapPanelRotate : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
