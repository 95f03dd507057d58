using UnityEngine;
/// <summary>
/// 药剂道的水
/// </summary>
public class Dalvivo_05water : MonoBehaviour {

    public GameObject go;
    private bool isPlay = false;
    private float delayTime = 0.4f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Activates go once, 0.4s after the first frame.
        if (!isPlay)
        {
            float time = Time.deltaTime;
            delayTime -= time;
            if (delayTime <= 0)
            {
                isPlay = true;
                go.SetActive(true);
            }

        }
	}
}
