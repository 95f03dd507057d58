/*
 * Plays the "Cloud" animation when the object starts, stopping any other playing clips.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossCloud : MonoBehaviour
{

    public Transform boss;

	void Start ()
    {
        animation.Play("Cloud", PlayMode.StopAll);
	}
	
	void Update ()
    {
	
	}
}
