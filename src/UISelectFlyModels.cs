/*
 * Flying mount selection row. Init lays out five slot buttons, OnShow marks the equipped mount and
 * fills UIDisplayflyInfo, and OnHide removes the displayed mount model. Slots are 0-based, while
 * FlyingMountMgr ids and ChangeFly are 1-based.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISelectFlyModels : UISelectModels
{
	[SerializeField]UIDisplayflyInfo uiDisplayFlyInfo;
	public List<UILockAniamtion> uiLockAniamtions;
	public GameObject flyGO;
	protected override void Init ()
	{
		for (int i=0; i<5; i++) {
			UISelectModel model = transform.FindChild ("Sprite" + i).GetComponent<UISelectModel> ();
			// Slots are spaced width apart starting at x = -295, all at height 435.
			model.transform.localPosition = new Vector3 (-295 + width * i, 435, 0);
			listModel.Add (model);
			model.SetPetIndex (i);
		}
		RefreshLock ();
	}
	
	protected override void OnShow()
	{
		flyGO = HomeMgr.Instance.curGo.flyingMount;
		// For example, CurFlyingMountIndex 3 marks slot 2.
		lastIndex = FlyingMountMgr.Instance.CurFlyingMountIndex - 1;
		for (int i=0; i<listModel.Count; i++) {
			if (lastIndex == i) {
				listModel [i].Selected (true);
				ReFresh (i, true);
			} else {
				listModel [i].UnSelected (true);
			}
		}
		RefreshLock ();
	}
	
	protected override void OnHide()
	{
		if(flyGO==null)
		{
			flyGO = HomeMgr.Instance.curGo.flyingMount;
		}
		// Destroys the child named "flyingMount" and hides the mount root.
		Destroy(flyGO.transform.FindChild("flyingMount").gameObject);
		flyGO.SetActive(false);
	}
	
	protected override void ReFresh (int index, bool isVisible)
	{
		Debug.Log ("UISelectFlyModels refresh " + index);
		// Switches the manager's mount and redraws the info panel for the 1-based id.
		uiDisplayFlyInfo.ChangeFly (index + 1);
	}

	public void ReFreshCheck()
	{
		lastIndex = FlyingMountMgr.Instance.CurFlyingMountIndex-1;
		for (int i=0; i<listModel.Count; i++) {
			// UIDisplayflyInfo calls this after a purchase so the check mark follows the equipped
			// mount.
			listModel[i].SetCheck(lastIndex==i);
		}
	}
	
	private void RefreshLock()
	{
		for (int i=0; i<5; i++) {
			bool flag=FlyingMountMgr.Instance.isOwnFlyingMount(i+1,1);
			// Mounts not owned at level 1 keep their lock overlay visible.
			uiLockAniamtions[i].SetActive(!flag);
		}
	}
	
	public void playUnlockAniamtion(int id)
	{
		uiLockAniamtions [id-1].PlayUnlockAnimaiton ();
	}
}
