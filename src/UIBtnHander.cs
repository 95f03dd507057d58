/*
 * Handlers for a screen's buttons: Start hides the pet button when pets are off, and the others
 * cycle a pet index, switch reloading, show the notice dialog or open the lottery.
 */
using UnityEngine;

public class UIBtnHander : MonoBehaviour {

	public GameObject BtnPet;
	public GameObject BtnRe;
	int petIndex = 1;


	// Use this for initialization
	void Start () {
		if (!PluginActive.Instance.Pets) {
			BtnPet.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void BtnAccHander()
	{
	}
	public void BtnPetHander()
	{
		petIndex++;
		// Wraps the index back to 1 after 3, so it cycles 1, 2, 3.
		if(petIndex>3)
		{
			petIndex=1;
		}	

	}
	public void BtnReHander()
	{
		Debug.Log("---------------");
		ReloadingSys.Instance.switchReloading(CurPlayerData.Instance.avatarData.roleIndex,1010);
	}
	public void showNotice()
	{
		UIDlgMount.ShowDlg (UIDlgId.NoticeAct);
	}
	public void BtnShowLottery()
	{
		UIWindowMount.ChangeWindow (UIWindowId.Lottery);
	}
}
