/*
 * Hides the pet and accessory buttons at start when their plugin flags are off. The handlers cycle
 * a pet index, switch the current role to the fixed outfit id 1010, or open the notice dialog.
 */
using UnityEngine;
using ConfigData;

public class UIPetAccRe : MonoBehaviour {
	public GameObject BtnAcc;
	public GameObject BtnPet;
	public GameObject BtnRe;
	int petIndex=1;

	// Use this for initialization
	void Start () {
        if (!PluginActive.Instance.Pets)
        {
            this.BtnPet.SetActive(false);
        }
        if (!PluginActive.Instance.Accs)
        {
            this.BtnAcc.SetActive(false);
        }
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void BtnAccHander(){
		
	}
	public void BtnPetHander(){
		petIndex++;
		// Wraps after 3: from 3 the increment gives 4, which resets to 1, so the index cycles 1,
		// 2, 3, 1.
		if (petIndex>3) {
			petIndex = 1;
		}
    }
    public void BtnReHander()
    {
        Debug.Log("---------------");
        ReloadingSys.Instance.switchReloading(CurPlayerData.Instance.avatarData.roleIndex, 1010);
    }

    public void showNotice()
    {
        UIDlgMount.ShowDlg(UIDlgId.NoticeAct, null);
    }
}
