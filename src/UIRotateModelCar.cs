/*
 * Shows the current car model turning slowly on its own and lets the player spin it by dragging.
 * The model is found lazily in Update, press events pause the idle spin, and drags set the yaw
 * from the angle captured at the press.
 */
using UnityEngine;

public class UIRotateModelCar : MonoBehaviour {
	[SerializeField]UIEventListener listener;
	private GameObject curCar;
	private Vector3 curAngle;
	
	private GameObject roulette;
	private Vector3 roulette_curAngle;

	private bool isPress;
	private float delayTime=0;
	private float delayTime_max = 1.0f;

	void Awake () {
		listener.onDrag += new UIEventListener.VectorDelegate (handleOnDrag);
		listener.onPress += new UIEventListener.BoolDelegate (handleOnPress);
	}

	void Start ()
	{
	}

	// Update is called once per frame
	void Update () 
	{
		// Update must have found the car before any press or drag handler runs, because both read
		// curCar.
		if(curCar==null)
		{
			curCar=HomeMgr.Instance.curGo.car.transform.FindChild("car").GetChild(0).gameObject;
			curAngle = curCar.transform.localEulerAngles;
		}
		float delta= Time.deltaTime;
		if (!isPress) {
			if(delayTime<=0)
			{
				curAngle = curCar.transform.localEulerAngles;
				// The idle spin turns 7.5 degrees per second, e.g. about 0.125 degrees in a 60 fps
				// frame.
				curCar.transform.localEulerAngles = new Vector3 (curAngle.x, curAngle.y - delta * 7.5f, curAngle.z);
			}else
			{
				delayTime-=delta;
			}
		}
	}
	
	private void handleOnDrag ( GameObject go , Vector2 drag)
	{
		Vector2 delta = UICamera.currentTouch.totalDelta;
		curCar.transform.localEulerAngles = new Vector3 (curAngle.x, curAngle.y - delta.x * 0.5f, curAngle.z);
	}
	
	public void handleOnPress (GameObject go , bool press)
	{
		isPress = press;
		curAngle = curCar.transform.localEulerAngles;
		// delayTime is reset on both press and release, so the idle spin resumes one second after
		// the finger lifts.
		delayTime=delayTime_max;
	}

	void OnDisable ()
	{
		// Clearing isPress lets the idle spin resume when the object is enabled again.
		isPress = false;
		
		roulette = null;
	}
}
