/*
 * Base for a row of selectable slots that moves the selection by click or by left and right
 * arrows, wrapping at both ends. Subclasses fill listModel, set lastIndex in OnShow and override
 * ReFresh to redraw the details panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISelectModels : UIDisplayBase
{
	[System.NonSerialized] public List<UISelectModel> listModel=new List<UISelectModel>();
	public Transform infoSprite;
	[Header("间距")]
	public int width = 133;
	[System.NonSerialized]
	public int lastIndex=int.MinValue;

	public void HandleOnClickModel (UISelectModel model)
	{
		SwitchToIndex (model.index);
	}
	
	public void SwitchToLeft ()
	{
		if (lastIndex > 0) {
			SwitchToIndex (lastIndex - 1);
		} else {
			// Wraps around: with five slots, going left from slot 0 selects slot 4.
			SwitchToIndex (listModel.Count - 1);
		}
	}
	
	public void SwitchToRight ()
	{
		if (lastIndex < listModel.Count - 1) {
			SwitchToIndex (lastIndex + 1);
		} else {
			// Going right from the last slot wraps to slot 0.
			SwitchToIndex (0);
		}
	}

	private void SwitchToIndex (int index)
	{
		Debug.Log ("SwitchToIndex index =" + index);
		if (lastIndex != index) {
			// Relies on lastIndex being a valid slot, which the subclasses' OnShow sets.
			listModel [lastIndex].UnSelected ();
			Debug.Log ("SwitchToIndex lastIndex =" + lastIndex);
			lastIndex = index;
			listModel [index].Selected ();
			ReFresh (index, true);
		} else {	//点击相同的按钮
			if (Hlw3_NewPrepareWindow.curState == Hlw3_NewPrepareWindow.state.btnCars) {
				int indexcar=CarManager.Instance.CurCarIndex;
				if(indexcar<1)
				{
					indexcar=1;
				}
				// Clicking the same slot again clears the check on the equipped slot and then
				// calls Selected a second time, which advances that slot's state machine and
				// equips it. A current index below 1 falls back to 1.
				listModel[indexcar-1].UnSelected(false);
			}else if (Hlw3_NewPrepareWindow.curState == Hlw3_NewPrepareWindow.state.btnFly) {
				int indexfly=FlyingMountMgr.Instance.CurFlyingMountIndex;//因为默认装备带 fly3(黑马）。
				if(indexfly<1)
				{
					// The mount fallback uses id 3, so slot 2 is cleared.
					indexfly=3;
				}
				listModel[indexfly-1].UnSelected(false);
			}else if (Hlw3_NewPrepareWindow.curState == Hlw3_NewPrepareWindow.state.btnPet) {
				int indexpet=PetManager.Instance.CurPetIndex;
				Debug.Log("two PetManager.Instance.CurPetIndex ="+indexpet);
				if(indexpet<1)
				{
					// Pets fall back to id 1, like cars.
					indexpet=1;
				}
				listModel[indexpet-1].UnSelected(false);
			}
			listModel[index].Selected();
		}
	}

	/// <summary>
	/// Empty by default; the car and flying mount rows override it to update their info panels.
	/// </summary>
	protected virtual void ReFresh (int index, bool isVisible)
	{
	}
}
