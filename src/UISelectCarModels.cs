/*
 * Car selection row. Init places five slot buttons in a line, OnShow marks the equipped car and
 * fills the car info panel, and OnHide removes the displayed car model. Slot indices are 0-based,
 * while CarManager indices and the info panel use 1-based ids.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISelectCarModels : UISelectModels
{
	public UIDisplayCarInfo uiDisplayCarInfo;
	public List<UILockAniamtion> uiLockAniamtions;
	public GameObject CarGo;

	protected override void Init ()
	{
		Debug.Log ("UISelectCarModels Init");
		for (int i=0; i<5; i++) {
			UISelectModel model = transform.FindChild ("Sprite" + i).GetComponent<UISelectModel> ();
			// Slots are spaced width apart from x = -295; with the default 133, slot 2 sits at x =
			// -29.
			model.transform.localPosition = new Vector3 (-295 + width * i, 435, 0);
			listModel.Add (model);
			model.SetPetIndex (i);
		}
		RefreshLock ();
	}

	protected override void OnShow()
	{
		CarGo = HomeMgr.Instance.curGo.car;
		// The 1-based current car index becomes the 0-based slot index.
		lastIndex = CarManager.Instance.CurCarIndex - 1;
		for (int i=0; i<listModel.Count; i++) {
			if (lastIndex == i) {
				listModel [i].Selected (true);
				// Passing true as Selected's first argument marks the equipped car as checked
				// without going into the two-step choose state.
				ReFresh (i, true);
			} else {
				listModel [i].UnSelected (true);
			}
			listModel[i].SetChoose(false);
		}
		RefreshLock ();
		// The car guide's steps: the cars are shown, then left.
		GuideMgr.Instance.OnCmdDone(GuideId.BuyCar);
	}

	protected override void OnHide()
	{
		if(CarGo==null)
		{
			CarGo = HomeMgr.Instance.curGo.car;
		}
		// Destroys the child named "car" and hides the car root while the row is hidden.
		Destroy(CarGo.transform.FindChild("car").gameObject);
		CarGo.SetActive(false);
		GuideMgr.Instance.OnCmdDone(GuideId.BuyCar);
	}

	protected override void ReFresh (int index, bool isVisible)
	{
		Debug.Log ("UISelectCarModels refresh " + index);
		uiDisplayCarInfo.ChangeCar (index + 1);
	}

	IEnumerator MyShow (int index, bool isVisible)
	{
		yield return new WaitForEndOfFrame();
		uiDisplayCarInfo.ChangeCar (index + 1);
	}

	public void ReFreshCheck()
	{
		lastIndex = CarManager.Instance.CurCarIndex-1;
		for (int i=0; i<listModel.Count; i++) {
			// Only the slot of the equipped car keeps its check mark.
			listModel[i].SetCheck(lastIndex==i);
		}
	}

	private void RefreshLock()
	{
		for (int i=0; i<5; i++) {
			// Cars not owned at level 1 keep their lock overlay visible.
			bool flag=CarManager.Instance.isOwnCar(i+1,1);
			uiLockAniamtions[i].SetActive(!flag);
		}
	}

	public void playUnlockAniamtion(int id)
	{
		// id is 1-based here, so id 1 plays the animation on the first lock.
		uiLockAniamtions [id-1].PlayUnlockAnimaiton ();
	}
}
