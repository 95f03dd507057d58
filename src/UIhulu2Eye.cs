/*
 * Shows the first object and then, after a countdown, swaps it for the second. Start activates
 * Go[0] and hides Go[1]. Update counts time down, and once it reaches zero while in FrontEye it
 * switches to LeftEar and swaps the two objects. Go needs at least two entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIhulu2Eye : MonoBehaviour {

	public List<GameObject> Go;
	State state;

	enum State
	{
		None,
		FrontEye,
		LeftEar,
		End
	}

	public float time = 1.0f;

	public float time2 = 1f;

	// Use this for initialization
	void Start () {

		state = State.FrontEye;

		Go [0].SetActive (true);
		Go [1].SetActive (false);


	}
	
	// Update is called once per frame
	void Update () {

		float dt = Time.deltaTime;
		time -= dt;
		time2 -= dt;

		// Because the state check leaves FrontEye on the first pass, the swap happens only once.
		if(time <= 0 && state == State.FrontEye)
		{
			state = State.LeftEar;
			Go [0].SetActive (false);
			Go [1].SetActive (true);
		}
	}
}
