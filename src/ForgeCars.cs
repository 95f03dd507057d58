/*
 * Drives a car-forging panel. On Start, Show reads the level of the chosen car type and looks up
 * the materials needed for the next level. It then shows one of three button states, and after
 * that four part slots are laid out. Show must run before InitCarPart, because each slot's locked
 * flag depends on carLevel, which Show sets through CarTypeToProduct. SetPart installs a part and
 * calls Show again to refresh the costs. IsSuccessSpend deducts the costs cached by the most
 * recent Show.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForgeCars : MonoBehaviour {
    public GameObject carPartPrefab;
    private List<CarPart> carParts;
    [SerializeField][Header("木材-0")]
    private UILabel label_wood;
    [SerializeField][Header("铁块-0")]
    private UILabel label_iron;
    [SerializeField][Header("木材-2")]
    private UILabel label_wood2;
    [SerializeField][Header("铁块-2")]
    private UILabel label_iron2;
    [SerializeField]
    private GameObject[] button;
    private int productId;

    /// <summary>
    /// 车的类型1-5
    /// </summary>
    [Header("车的类型1-5")]
    public int carType = 1;

    /// <summary>
    /// Number of part slots. It is also the level at which IsMeetCondition stops reporting true.
    /// </summary>
    private int sum = 4;
    [HideInInspector]
    public int carLevel;

    /// <summary>
    /// Costs cached by Show for the next level and reused unchanged by IsSuccessSpend.
    /// </summary>
    private int spendWood;
    private int spendIron;
    private int speedStone;
    private int speedRope;

    void Start() {
        Show();
        carParts = new List<CarPart>();
        InitCarPart();
    }

    private void InitCarPart() {
        for (int i = 0; i < sum; i++) {
            GameObject obj = Instantiate(carPartPrefab) as GameObject;
            obj.transform.parent = transform;
            obj.transform.localScale = Vector3.one;
            // Slots are spaced 123 units apart along x, so the fourth slot (i = 3) sits at x =
            // 369.
            obj.transform.localPosition = new Vector3(123 * i, 0, 0);
            carParts.Add(obj.GetComponent<CarPart>());
            // Slot i holds part i+1 and is locked when carLevel <= i. With carLevel 2, slots 0 and
            // 1 are unlocked and slots 2 and 3 are locked.
            carParts[i].SetPart(carType, i + 1, carLevel <= i);
        }
    }

    /// <summary>
    /// 把车的类型匹配商品类型
    /// </summary>
    /// <param name="type"></param>
    private void CarTypeToProduct(int type) {
        // Only types 2 and 5 assign productId and carLevel. Any other type leaves both at their
        // previous values, which are 0 on the first call.
        if(type == 2) {
            productId = 5;
            carLevel = ComponentMgr.Instance.carRocketLevel;
        } else if(type == 5) {
            productId = 6;
            carLevel = ComponentMgr.Instance.carPetLevel;
        }
    }

    private void Show() {
        CarTypeToProduct(carType);
        // Levels 0 to 3 still have a next level, whose recipe is read at carLevel+1. Its component
        // list is indexed 0 to 3 in the order wood, iron, stone, rope.
        if(carLevel < 4) {
            MixInfo product = ComponentMgr.Instance.GetMixInfo(productId, carLevel + 1);
            spendWood = product.listMixComponent[0].Count;
            spendIron = product.listMixComponent[1].Count;
            speedStone = product.listMixComponent[2].Count;
            speedRope = product.listMixComponent[3].Count;
            // Called here with false and in IsSuccessSpend with true. Here the result only picks
            // the state: button 0 with the first label pair, or button 2 with the second pair.
            if(ComponentMgr.Instance.SpendComponent(spendWood, spendIron, speedStone, speedRope, false)) {
                button[0].SetActive(true);
                button[1].SetActive(false);
                button[2].SetActive(false);
                label_wood.text = spendWood.ToString();
                label_iron.text = spendIron.ToString();
            } else {
                button[0].SetActive(false);
                button[1].SetActive(false);
                button[2].SetActive(true);
                label_wood2.text = spendWood.ToString();
                label_iron2.text = spendIron.ToString();
            }
        } else {
            // At level 4 or above only button 1 shows, and the car is bought through CarManager
            // whenever isOwnCar reports it is not owned.
            button[0].SetActive(false);
            button[1].SetActive(true);
            button[2].SetActive(false);
            if(!CarManager.Instance.isOwnCar(carType, 1)) {
                CarManager.Instance.BuyCar(carType);
            }
        }
    }

    public void AddCarLevel() {
        ComponentMgr.Instance.AddComponentCarLevel((ComponentMgr.ComponentCarType)carType, 1);
    }

    /// <summary>
    /// 安装新零件
    /// </summary>
    /// <param name="partIndex">部件下标</param>
    public void SetPart(int partIndex, bool isLock = false) {
        // Out-of-range indices are pulled into 1 to 4, so 0 becomes 1 and 7 becomes 4. The 1-based
        // index is then shifted to the 0-based list.
        partIndex = Mathf.Clamp(partIndex, 1, 4);     // 1-4
        carParts[partIndex - 1].SetPart(carType, partIndex, false); // 0-3
        Show();
    }

    public bool IsMeetCondition() {
        return carLevel < sum;
    }

    /// <summary>
    /// UI飞行坐标位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetPosTarget() {
        // carLevel doubles as the index of the next slot to fill. Once it reaches sum, the zero
        // vector is returned instead.
        if(IsMeetCondition()) {
            return carParts[carLevel].transform.position;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// 尝试消耗材料
    /// </summary>
    public bool IsSuccessSpend() {
        // Deducts the amounts cached by the last Show, so Show must have run for the current level
        // first.
        return ComponentMgr.Instance.SpendComponent(spendWood, spendIron, speedStone, speedRope, true);
    }

}
