/*
 * Drives a row of three pet selection slots. Init positions the child slots Sprite0 to Sprite2,
 * gives each its slot index, and shows a lock overlay on every pet that is not owned. OnShow
 * selects the slot for the current pet and displays that pet one frame later, while OnHide
 * destroys the pet display's first child and hides it. Pet ids are always the slot index plus one.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISelectPetModels : UISelectModels
{

    public List<UILockAniamtion> uiLockAniamtions;

    [SerializeField]
    private UIDisplayPetInfo showpetFirst;

    public GameObject petGO;

    // Use this for initialization
    protected override void Init()
    {
        Debug.Log("UISelectPetModels Init");
        for (int i = 0; i < 3; i++)
        {
            UISelectModel uism = transform.FindChild($"Sprite{i}").GetComponent<UISelectModel>();
            // Each slot sits width units to the right of the previous one, starting at x -133, all
            // on row y 378.
            uism.transform.localPosition = new Vector3(-133 + width * i, 378, 0);
            listModel.Add(uism);
           
            uism.SetPetIndex(i);

        }
        RefreshLock();

    }

    protected override void OnShow()
    {
   
        petGO = HomeMgr.Instance.curGo.pet;
      

        // CurPetIndex is 1-based. When it is 0 or below, lastIndex falls back to slot 1, the
        // second pet.
        lastIndex = PetManager.Instance.CurPetIndex - 1 ;
        if (lastIndex < 0)
        {
            lastIndex = 1;

        }
        
        for (int i = 0; i < listModel.Count; i++)
        {
            if (lastIndex == i)
            {
                listModel[i].Selected(true);
                ReFresh(i, true);
            }
            else
            {
                listModel[i].UnSelected(true);
            }
            // Every slot, the selected one included, has its choose state cleared on show.
            listModel[i].SetChoose(false);
        }
        RefreshLock();
        
    }

    protected override void OnHide()
    {
        if (petGO == null)
        {
            petGO = HomeMgr.Instance.curGo.pet;
        }

        // This requires the pet object to have at least one child; the first child is the one
        // destroyed.
        GameObject.Destroy(petGO.transform.GetChild(0).gameObject);

        petGO.SetActive(false);


    }

    protected override void ReFresh(int index, bool isVisible)
    {
        Debug.Log("UISelectPetModels refresh " + index);
        StartCoroutine(MyShow(index, isVisible));


    }

    System.Collections.IEnumerator MyShow(int index, bool isVisible)
    {
        // ChangePet waits until the end of the current frame and receives the 1-based pet id, so
        // slot 0 shows pet 1.
        yield return new WaitForEndOfFrame();
        showpetFirst.ChangePet(index + 1);

    }

    public void ReFreshCheck()
    {
        // Marks only the slot for the current pet. With no fallback here, a CurPetIndex of 0
        // leaves every slot unchecked.
        lastIndex = PetManager.Instance.CurPetIndex - 1;
        for (int i = 0; i < listModel.Count; i++)
        {
            if (lastIndex == i)
            {
                listModel[i].SetCheck(true);
            }
            else
            {
                listModel[i].SetCheck(false);
            }
        }
    }

    void RefreshLock()
    {

        for (int i = 0; i < 3; i++)
        {
            // Pet ids 1 to 3 map to lock overlays 0 to 2, and an overlay stays active while its
            // pet is not owned.
            bool isUnlock = PetManager.Instance.isOwnPet(i + 1, 1);
            uiLockAniamtions[i].SetActive(!isUnlock);

        }
    }

    public void playUnlockAniamtion(int id)
    {
        // id is 1-based, so pet 1 uses overlay 0.
        uiLockAniamtions[id-1].PlayUnlockAnimaiton();
    }


}
