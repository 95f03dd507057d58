/*
 * A selectable head button that registers itself with the dialog on Start, forwards clicks to it,
 * and shows its gou object while chosen.
 */
using UnityEngine;

public class HeadButton : MonoBehaviour {
	
	public int index;
	
	public GameObject gou;
	
	[SerializeField]
	UIOwnInfoDlg uiOwnInfoDlg;
	
	bool isChoose = false;
	
	// Use this for initialization
	void Start () {
		uiOwnInfoDlg.addHeadButtons (GetComponent<HeadButton>());
	}
	
	public void SetChoose(bool flag)
	{
		isChoose = flag;
		gou.SetActive (flag);
	}
	
	public void handleOnHead()
	{
		uiOwnInfoDlg.handleOnHead (GetComponent<HeadButton>());
	}
	
	public string getSpriteName()
	{
		// Requires a UISprite on the same object.
		return transform.GetComponent<UISprite>().spriteName;
	}
}
