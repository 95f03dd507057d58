/*
 * Shows one car part sprite whose name is built from the vehicle type and the part index, with a
 * check mark shown only when the part is unlocked.
 */
using UnityEngine;

public class CarPart : MonoBehaviour {
	public UISprite part;
	public GameObject gou;
	// Use this for initialization
	void Start () {
	
	}

	public void SetGouVisibale(bool flag){
		gou.SetActive (flag);
	}

	public void SetPartName(string name){
		part.spriteName = name;
		part.MakePixelPerfect ();
	}

	public void SetPart(int carType, int partIdx, bool isLock = true){
		string sprName = string.Empty;//huojianche3_2
		if (carType == (int)CarManager.VehicleType.RocketFire) {
			sprName = "huojianche";
		} else if (carType == (int)CarManager.VehicleType.MonsterPet) {
			sprName = "wuguiche";
		}

		// An unlocked RocketFire part 3 gives "huojianche3". Any other vehicle type leaves the
		// prefix empty, so only the number remains.
		sprName += isLock?(partIdx.ToString () + "_2"):partIdx.ToString();
		SetPartName (sprName);
		SetGouVisibale (!isLock);
	}
}
