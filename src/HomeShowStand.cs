using UnityEngine;

/// <summary>
/// Fills the home set's stands (HomeGo.car, flyingMount, pet) that the prepare screen previews.
/// Each stand holds one model, rebuilt when its manager shows another item: the
/// car under "car", the mount under "flyingMount", the pet as the pet stand's first child.
/// </summary>
public class HomeShowStand : MonoBehaviour
{
	GameObject car;
	GameObject flyingMount;
	GameObject pet;

	void Awake()
	{
		HomeGo stands = GetComponent<HomeGo>();
		car = stands.car;
		flyingMount = stands.flyingMount;
		pet = stands.pet;
		// Each stand starts with the item its manager shows.
		ShowCar(Vector3.zero);
		ShowFlyingMount();
		ShowPet();
	}

	void OnEnable()
	{
		CarManager.Instance.carEventDict.RegistEvent(CarManager.CarEventID.showCar, ShowCar);
		FlyingMountMgr.Instance.eventDict.RegistEvent(FlyingMountMgr.EventCode.ShowFlyingMountOnStage, ShowFlyingMount);
		PetManager.Instance.eventDict.RegistEvent(PetManager.EventCode.ShowPetOnStage, ShowPet);
	}

	void OnDisable()
	{
		CarManager.Instance.carEventDict.RemoveEvent(CarManager.CarEventID.showCar, ShowCar);
		FlyingMountMgr.Instance.eventDict.RemoveEvent(FlyingMountMgr.EventCode.ShowFlyingMountOnStage, ShowFlyingMount);
		PetManager.Instance.eventDict.RemoveEvent(PetManager.EventCode.ShowPetOnStage, ShowPet);
	}

	void ShowCar(Vector3 pos)
	{
		CarInfo info = CarManager.Instance.GetCarInfoIgnoreOwn(CarManager.Instance.ShowCarIndex, 1);
		GameObject holder = new GameObject("car");
		Place(car, "car", holder);
		Model(holder, info != null ? info.prefab : null, SceneGen.Instance.carPrefabList.dictNamePrefab);
	}

	void ShowFlyingMount()
	{
		FlyingMountInfo info = FlyingMountMgr.Instance.GetFlyingMountInfoIgnoreWon(FlyingMountMgr.Instance.ShowFlyingMountIndex, 1);
		GameObject holder = new GameObject("flyingMount");
		Place(flyingMount, "flyingMount", holder);
		Model(holder, info != null ? info.prefab : null, SceneGen.Instance.flingMountPrefabList.dictNamePrefab);
	}

	void ShowPet()
	{
		PetInfo info = PetManager.Instance.GetPetInfoIgnoreOwn(PetManager.Instance.ShowPetIndex, 1);
		while (pet.transform.childCount > 0)
		{
			Transform old = pet.transform.GetChild(0);
			old.parent = null;
			Destroy(old.gameObject);
		}
		pet.SetActive(true);
		Model(pet, info != null ? info.prefab : null, SceneGen.Instance.petAccList.dictNamePrefab);
	}

	/// <summary>
	/// Replaces the stand's holder child of that name with the new one and shows the stand.
	/// </summary>
	static void Place(GameObject stand, string name, GameObject holder)
	{
		Transform old = stand.transform.FindChild(name);
		if (old != null)
		{
			old.parent = null;
			Destroy(old.gameObject);
		}
		holder.transform.parent = stand.transform;
		stand.SetActive(true);
	}

	/// <summary>
	/// The catalog's model of that name, or an empty object named after it when the catalog has
	/// none.
	/// </summary>
	static void Model(GameObject parent, string prefab, System.Collections.Generic.Dictionary<string, GameObject> catalog)
	{
		GameObject model = null;
		GameObject template;
		if (prefab != null && catalog != null && catalog.TryGetValue(prefab, out template) && template)
		{
			model = (GameObject)Instantiate(template);
		}
		else
		{
			model = new GameObject(prefab ?? "model");
		}
		model.transform.parent = parent.transform;
		model.SetActive(true);
	}
}
