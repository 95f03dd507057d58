/*
 * Scrolls a cloud sideways at 30 units per second and wraps it to the far side once it passes 250
 * units beyond the screen width. OnEnable places it just off the edge it enters from.
 */
using UnityEngine;

public class Hlw3_CloudMove : MonoBehaviour {

	public enum Dir
	{
		toLeft,
		toRight
	}

    public Dir dir;

	float speed = 30f;

	void Start () {
	
	}

	void Update () {
        float deltaTime = Time.deltaTime;
        Vector3 pos = transform.localPosition;
        if(dir == Dir.toLeft)
        {
            pos.x -= deltaTime * speed;
            // Pixel screen width is compared with local x, so the wrap range grows with
            // resolution. At 1280 wide, a left-moving cloud jumps from below -1530 to 1530.
            if(pos.x < -250 - Screen.width)
            {
                pos.x = Screen.width + 250; 
            }
        }
        else
        {
            pos.x += deltaTime * speed;
            if(pos.x > Screen.width + 250)
            {
                pos.x = -250 - Screen.width;
            }
        }

		transform.localPosition = pos;
    }


    void OnEnable()
    {
        Vector3 pos = transform.localPosition;
        if(dir == Dir.toLeft)
        {
            pos.x = Screen.width + 250;
        }
        else
        {
            pos.x = -250 - Screen.width;
        }

        transform.localPosition = pos;
    }

	
}
