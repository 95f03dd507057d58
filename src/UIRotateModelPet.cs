/*
 * Rotates the current pet and the house roulette together by horizontal dragging, starting from
 * the angles captured on press. Both handlers are registered in Awake.
 */
using UnityEngine;

public class UIRotateModelPet : MonoBehaviour
{
	[SerializeField]UIEventListener listener;
	private GameObject curPet;
	private Vector3 curAngle;

	private GameObject roulette;
	private Vector3 roulette_curAngle;
	public UIRotateModelPet ()
	{
	}

	void Awake ()
	{
		listener.onDrag += new UIEventListener.VectorDelegate (handleOnDrag);
		listener.onPress += new UIEventListener.BoolDelegate (handleOnPress);
	}

	void Start ()
	{
	}

	private void handleOnDrag (GameObject go, Vector2 drag)
	{
		Vector2 delta = UICamera.currentTouch.totalDelta;
		// handleOnPress must have run first, since it sets curPet, roulette and the base angles
		// used here.
		curPet.transform.localEulerAngles = new Vector3 (curAngle.x, curAngle.y - delta.x * 0.5f, curAngle.z);
		roulette.transform.localEulerAngles = new Vector3 (roulette_curAngle.x, roulette_curAngle.y - delta.x * 0.5f, roulette_curAngle.z);
	}

	public void handleOnPress (GameObject go, bool press)
	{
		curPet = HomeMgr.Instance.curGo.pet;
		curAngle = curPet.transform.localEulerAngles;
		// The roulette is cached until OnDisable clears it, so each activation looks it up again.
		if (roulette == null) {
			roulette = HomeMgr.Instance.curGo.house.transform.FindChild ("Show_01/Roulette").gameObject;
		}
		roulette_curAngle = roulette.transform.localEulerAngles;
	}

	void OnDisable ()
	{
		roulette = null;
	}
}
