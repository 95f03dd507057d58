/*
 * Shows the current flying mount model turning slowly on its own and lets the player spin it by
 * dragging. Update finds the model lazily, presses pause the idle spin, and drags set the yaw from
 * the angle captured at the press.
 */
using UnityEngine;

public class UIRotateModelFly : MonoBehaviour {
	[SerializeField]UIEventListener listener;
	private GameObject curFly;
	private Vector3 curAngle;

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
	void Update () {
		if(curFly==null)
		{
			// Press and drag handlers depend on this lookup having already run in Update.
			curFly=HomeMgr.Instance.curGo.flyingMount.transform.FindChild("flyingMount").GetChild(0).gameObject;
			curAngle = curFly.transform.localEulerAngles;
		}
		float delta= Time.deltaTime;
		if (!isPress) {
			if(delayTime<=0)
			{
				curAngle = curFly.transform.localEulerAngles;
				// curAngle is refreshed each frame so that the 7.5 degrees per second spin
				// continues from wherever the model currently faces.
				curFly.transform.localEulerAngles = new Vector3 (curAngle.x, curAngle.y - delta * 7.5f, curAngle.z);
			}else
			{
				delayTime-=delta;
			}
		}
	}
	
	private void handleOnDrag ( GameObject go , Vector2 drag)
	{
		Vector2 delta = UICamera.currentTouch.totalDelta;
		// Yaw is offset from the angle at press time by half the total drag in pixels, so 60
		// pixels to the right turns it 30 degrees.
		curFly.transform.localEulerAngles = new Vector3 (curAngle.x, curAngle.y - delta.x * 0.5f, curAngle.z);
	}

	public void handleOnPress (GameObject go , bool press)
	{
		isPress = press;
		curAngle = curFly.transform.localEulerAngles;
		// Setting the one second delay on both press and release means the idle spin restarts only
		// after a pause.
		delayTime=delayTime_max;
	}

	void OnDisable(){
		isPress = false;
	}
}
