/*
 * Picks one of two objects at random on start, activating bai or hei and deactivating the other.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BossObsQiziRandom : MonoBehaviour {

    public GameObject bai;
    public GameObject hei;

	void Start ()
    {
        // The integer Random.Range excludes its upper bound, so i is 0–99 and each object gets an
        // even 50% chance.
        int i = UnityEngine.Random.Range(0, 100);
        if(i < 50)
        {
            bai.SetActive(true);
            hei.SetActive(false);
        }
        else if (i >= 50 && i <= 100)
        {
            hei.SetActive(true);
            bai.SetActive(false);
        }
        else
        {
            hei.SetActive(true);
            bai.SetActive(false);
        }
	}
	
	void Update () {
	
	}
}
