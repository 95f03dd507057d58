/*
 * Rotates the player avatar and the house roulette together by horizontal dragging. Pressing
 * captures both objects and their current angles.
 */
using UnityEngine;

public class UIRotateModel : MonoBehaviour
{
	[SerializeField]UIEventListener listener;
	private GameObject curAvator;
	private Vector3 curAngle;

	private GameObject roulette;
	private Vector3 roulette_curAngle;
	public UIRotateModel ()
	{
	}

	void Awake ()
	{
	}

	private void handleOnDrag ( GameObject go , Vector2 drag)
	{
		Vector2 delta = UICamera.currentTouch.totalDelta;
		// totalDelta is measured from the press, so rotation is set from the captured angle rather
		// than accumulated: a 40 pixel drag turns both objects 20 degrees.
		curAvator.transform.localEulerAngles = new Vector3 (curAngle.x, curAngle.y - delta.x * 0.5f, curAngle.z);
		roulette.transform.localEulerAngles = new Vector3 (roulette_curAngle.x, roulette_curAngle.y - delta.x * 0.5f, roulette_curAngle.z);
	}

	public void handleOnPress (GameObject go , bool press)
	{
		curAvator = CurPlayerData.Instance.avatar.gameObject;
		curAngle = curAvator.transform.localEulerAngles;
		// The roulette is looked up once and cached; OnDisable clears it so the next press after
		// re-enabling looks it up again.
		if (roulette == null) {
			roulette = HomeMgr.Instance.curGo.house.transform.FindChild ("Show_00/Roulette").gameObject;
		}
		roulette_curAngle = roulette.transform.localEulerAngles;
	}

	void OnDisable ()
	{
		roulette = null;
	}
}
