/*
 * Hides koushui at start, then after 4 seconds of accumulated frame time shows it once and calls
 * ChangeHlw_02Render(false) on the prepare window.
 */
using UnityEngine;
/// <summary>
/// 水
/// </summary>
public class Dalvivo_02Koushui : MonoBehaviour {
    public GameObject koushui;
    private bool isStart = false;
    private float delayTime = 4f;
	void Start () {
        koushui.SetActive(false);
	}
	
    void Update()
    {
        // isStart stops the countdown after it fires, so the show and the render call happen once.
        if (!isStart)
        {
           
            float time = Time.deltaTime;
            delayTime -= time;
            if (delayTime <= 0)
            {
                isStart = true;
                koushui.SetActive(true);
                Hlw3_NewPrepareWindow.Instance.ChangeHlw_02Render(false);
            }
            
        }
    }
}
