/*
 * Drives the pet selection window. Each time it is enabled, it reports the pet-buy guide step,
 * switches the driving scene to pet display and selects the shown pet. It also plays the
 * home-to-select camera move and resets the pet's show-in animation state. When the shown index is
 * 0 or no pets are recorded, it forces the info panel onto pet 1. handleOnBack plays the reverse
 * camera move and returns to the home window.
 */
using UnityEngine;

public class Dota_NewPetWindow : MonoBehaviour
{
    private CameraFollowCar mainCamera;
    [SerializeField]
    private UIDisplayPetInfo showpetFirst;
    private GameObject go;
    // Use this for initialization
    void Start()
    {
    }
    /// <summary>
    /// Each showing is a step of the pet guide (the window stays loaded between showings).
    /// </summary>
    void OnEnable()
    {
		GuideMgr.Instance.OnCmdDone (GuideId.BuyPet);	
		SimDriving.isShowAvatar = false;
		SimDriving.isShowPet = true;
        PetManager.Instance.SwitchPet(PetManager.Instance.ShowPetIndex);
        SetCamera();
        Pet.isfristShow = true;
		Pet.isfristPetShowIn = true;
        Pet.Timer2 = 0;
        Pet.animName2 = "ShowIn";
        if (PetManager.Instance.ShowPetIndex == 0 || PetManager.Instance.dicPets.Count == 0)
                {
            // ChangePet(GameObject) parses the object's name as the pet id, so this temporary
            // object named "1" selects pet 1, and OnDisable destroys it.
            go = new GameObject();
            go.name = 1 + "";
            showpetFirst.ChangePet(go);
        }
        
    }
    void OnDisable()
    {
        Destroy(go);
    }
    private void SetCamera() {
		CameraAnim.Instance.playAnim(CameraAnim.AnimId.HomeToSelect, null);
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void handleOnBack()
    {
        System.Action a = () => 
        {
			CameraAnim.Instance.playAnim(CameraAnim.AnimId.SelectToHome, null);

			UIWindowMount.ChangeWindow(UIWindowId.Home);
        };
        a();
		GuideMgr.Instance.OnCmdDone (GuideId.BuyPet);	
    }
}
