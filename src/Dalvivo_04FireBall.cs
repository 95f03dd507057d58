/*
 * Shows fireBall after delayTime seconds and destroys its own object after endTime seconds, with
 * both timers counting from the first frame. The object also removes itself at once when the
 * prepare window is no longer shown.
 */
using UnityEngine;
/// <summary>
/// 火球
/// </summary>
public class Dalvivo_04FireBall : MonoBehaviour
{
    public GameObject fireBall;
    private bool isStart = false;
    private bool isEnd = false;
    /// <summary>
    /// Public, so the inspector value wins. Against the 5 second endTime, a delay of 2 leaves the
    /// fireball visible for about 3 seconds, and a delay of 5 or more destroys it before it
    /// appears.
    /// </summary>
    public float delayTime = 2f;
    private float endTime = 5f;//爆炸持续时间
	// Use this for initialization
	void Start () {

        fireBall.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

        float time = Time.deltaTime;


        if (!isStart)
        {
            delayTime -= time;
            if (delayTime <= 0)
            {
                isStart = true;
                fireBall.SetActive(true);
            }
        }
        

        if (!isEnd)
        {
            endTime -= time;

            if (endTime <= 0)
            {
                isEnd = true;
                DestroyImmediate(this.gameObject);
            }
            
        }

        if (!Hlw3_NewPrepareWindow.Instance.isShow)
        {
            isStart = true;
            isEnd = true;
            DestroyImmediate(this.gameObject);
        }

	}
    void OnEnable()
    {
      
    }

   
}
