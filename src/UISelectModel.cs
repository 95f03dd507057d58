/*
 * One slot button in a car, flying mount or pet row; which manager it reads depends on
 * Hlw3_NewPrepareWindow.curState. Selected runs a two-step state machine. The first selection of
 * an owned, unequipped item only highlights it, and a second selection equips it by writing index
 * + 1 to the manager. UnSelected resets that state, and both methods swap the button's sprite and
 * child markers to match.
 */
using UnityEngine;

public class UISelectModel : UIDisplayBase
{
	private UISprite sprite;
	private GameObject childSprite0;
	private GameObject childSprite1;

	private GameObject childCheck;
	private GameObject childChoose;
	private ButtonState buttonState = ButtonState.None;
	/// <summary>
	/// Stays int.MinValue until SetPetIndex assigns the 0-based slot.
	/// </summary>
	[System.NonSerialized]public int index=int.MinValue;

	/// <summary>
	/// Used only when curState is Max, to scale the selected slot to 1.25 times its size.
	/// </summary>
	private float bigRate=1.25f;

	enum ButtonState{None,One,Two,};

	protected override void Init ()
	{
		base.Init ();
	}

	protected override void OnShow()
	{
		base.OnShow ();
	}

	protected override void OnHide()
	{
		base.OnHide ();
	}

	public void Selected (bool isFirst=false)
	{
		Debug.Log ("Selected index = " + index);
		// The car, flying mount and pet branches follow the same steps and differ only in the
		// manager they read and write.
		if (Hlw3_NewPrepareWindow.curState == Hlw3_NewPrepareWindow.state.btnCars) {
			if (buttonState == ButtonState.None) {
				buttonState = ButtonState.One;
				if (CarManager.Instance.isOwnCar (index + 1, 1)) {
					if (isFirst) {
						GetComponent<UIButton> ().isEnabled = false;
						SetCheck (true);
					} else if (index == CarManager.Instance.CurCarIndex - 1) {//in use
						GetComponent<UIButton> ().isEnabled = false;
					} else {
						// The button stays enabled only in this branch, so a second click can
						// reach the ButtonState.One step and equip the item.
						SetChoose (true);
					}
				} else {
					// Unowned items are disabled and never enter the choose state, so they cannot
					// be equipped here.
					SetChoose (false);
					GetComponent<UIButton> ().isEnabled = false;
					if(isFirst)
					{
						SetCheck(false);
					}
				}
			} else if (buttonState == ButtonState.One) {
				buttonState = ButtonState.Two;
				GetComponent<UIButton> ().isEnabled = false;
				SetChoose (false);
				SetCheck (true);
				// Converts the 0-based slot to the manager's 1-based index.
				CarManager.Instance.CurCarIndex = index + 1;
			}
		}else if (Hlw3_NewPrepareWindow.curState == Hlw3_NewPrepareWindow.state.btnFly) {
			if (buttonState == ButtonState.None) {
				buttonState = ButtonState.One;
				if (FlyingMountMgr.Instance.isOwnFlyingMount (index + 1, 1)) {
					if (isFirst) {
						GetComponent<UIButton> ().isEnabled = false;
						SetCheck (true);
					} else if (index == FlyingMountMgr.Instance.CurFlyingMountIndex - 1) {//in use
						GetComponent<UIButton> ().isEnabled = false;
					} else {
						SetChoose (true);
					}
				} else {
					SetChoose (false);
					GetComponent<UIButton> ().isEnabled = false;
					if(isFirst)
					{
						SetCheck(false);
					}
				}
			} else if (buttonState == ButtonState.One) {
				buttonState = ButtonState.Two;
				GetComponent<UIButton> ().isEnabled = false;
				SetChoose (false);
				SetCheck (true);
				FlyingMountMgr.Instance.CurFlyingMountIndex = index + 1;
			}
		}else if (Hlw3_NewPrepareWindow.curState == Hlw3_NewPrepareWindow.state.btnPet) {
			if (buttonState == ButtonState.None) {
				buttonState = ButtonState.One;
				if (PetManager.Instance.isOwnPet (index + 1, 1)) {
					if (isFirst) {
						GetComponent<UIButton> ().isEnabled = false;
						SetCheck (true);
					} else if (index == PetManager.Instance.CurPetIndex - 1) {//in use
						GetComponent<UIButton> ().isEnabled = false;
					} else {
						SetChoose (true);
					}
				} else {
					SetChoose (false);
					GetComponent<UIButton> ().isEnabled = false;
					if(isFirst)
					{
						SetCheck(false);
					}
				}
			} else if (buttonState == ButtonState.One) {
				buttonState = ButtonState.Two;
				GetComponent<UIButton> ().isEnabled = false;
				SetChoose (false);
				SetCheck (true);
				PetManager.Instance.CurPetIndex = index + 1;
			}
		} else {
			GetComponent<UIButton>().isEnabled=false;
		}

		if (Hlw3_NewPrepareWindow.curState == Hlw3_NewPrepareWindow.state.Max) {
			TweenScale.Begin(gameObject,0.3f,Vector3.one*bigRate);
		}else
		{
			TweenScale.Begin(gameObject,0.3f,Vector3.one);
			// Child sprites are looked up once; Sprite1 is looked up only when Sprite0 exists.
			if (sprite == null) {
				sprite = GetComponent<UISprite> ();
				if (transform.FindChild ("Sprite0")) {
					childSprite0 = transform.FindChild ("Sprite0").gameObject;
					childSprite1 = transform.FindChild ("Sprite1").gameObject;
				}
			}
			// The selected look shows Sprite0 and hides Sprite1; UnSelected does the reverse.
			sprite.spriteName = "anniu_hong";
			GetComponent<UIButton> ().normalSprite = "anniu_hong";
			sprite.MakePixelPerfect ();
			bool flag = true;
			if (childSprite0)
				childSprite0.SetActive (flag);
			if (childSprite1)
				childSprite1.SetActive (!flag);
		}
	}

	public void UnSelected (bool isCheck=true)
	{
		Debug.Log ("UnSelected index = " + index);
		if (Hlw3_NewPrepareWindow.curState == Hlw3_NewPrepareWindow.state.btnCars) {
			buttonState = ButtonState.None;
			// A check stays only on the equipped slot, and isCheck false removes it even there,
			// which SwitchToIndex uses before re-equipping.
			if (index == CarManager.Instance.CurCarIndex - 1 && isCheck!=false) {
				SetCheck (true);
			} else {
				SetCheck (false);
			}
			SetChoose (false);
		}else if (Hlw3_NewPrepareWindow.curState == Hlw3_NewPrepareWindow.state.btnFly) {
			buttonState = ButtonState.None;
			if (index == FlyingMountMgr.Instance.CurFlyingMountIndex - 1 && isCheck!=false) {
				SetCheck (true);
			} else {
				SetCheck (false);
			}
			SetChoose (false);
		}else if (Hlw3_NewPrepareWindow.curState == Hlw3_NewPrepareWindow.state.btnPet) {
			buttonState = ButtonState.None;
			if (index == PetManager.Instance.CurPetIndex - 1 && isCheck!=false) {
				SetCheck (true);
			} else {
				SetCheck (false);
			}
			SetChoose (false);
		}

		// Always re-enables the button, undoing whatever Selected disabled.
		GetComponent<UIButton> ().isEnabled = true;
		if (Hlw3_NewPrepareWindow.curState == Hlw3_NewPrepareWindow.state.Max) {
			TweenScale.Begin(gameObject,0.3f,Vector3.one);
		} else {
			TweenScale.Begin(gameObject,0.3f,Vector3.one);
			if (sprite == null) {
				sprite = GetComponent<UISprite> ();
				if (transform.FindChild ("Sprite0")) {
					childSprite0 = transform.FindChild ("Sprite0").gameObject;
					childSprite1 = transform.FindChild ("Sprite1").gameObject;
				}
			}
			sprite.spriteName = "anniu_lan";
			GetComponent<UIButton> ().normalSprite = "anniu_lan";
			sprite.MakePixelPerfect ();
			bool flag = false;
			if (childSprite0)
				childSprite0.SetActive (flag);
			if (childSprite1)
				childSprite1.SetActive (!flag);
		}
	}

	public void SetCheck (bool flag)
	{
		if (childCheck == null) {
			// Lazy lookup of the child named "check", reused after the first call.
			childCheck = transform.FindChild ("check").gameObject;
		}
		if (childCheck)
			childCheck.SetActive (flag);
	}

	public void SetChoose (bool flag)
	{
		if (childChoose == null) {
			// Lazy lookup of the child named "choose", reused after the first call.
			childChoose = transform.FindChild ("choose").gameObject;
		}
		if (childChoose)
			childChoose.SetActive (flag);
	}

	public void SetPetIndex (int iIndex)
	{
		index = iIndex;
	}
}
