/*
 * Turns the smoke effect on once, the first time any active object in objs reaches a local height
 * of zero or below. Enabling resets that latch, and disabling hides the smoke again.
 */
using UnityEngine;

public class DinDin_AttackDing : MonoBehaviour {

	private bool playFX = false;

	[SerializeField]
	private GameObject[] objs;

	[SerializeField]
	private ParticleSystem smoke;

	// Use this for initialization
	void Start () {
		
	}

	void OnEnable(){
		playFX = false;
	}
	void OnDisable(){
		smoke.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if( !playFX ){
			for( int i = 0 ; i < objs.Length ; i++ ){
				if( objs[i].activeSelf ){
					if( objs[i].transform.localPosition.y <= 0 ){
						smoke.gameObject.SetActive(true);
						playFX = true;
					}
				}
			}
		}
	}
}
