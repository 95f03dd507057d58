/*
 * Fills a bridge-building panel on every enable. The title shows the next bridge stage. Four
 * labels show owned against required wood, iron, stone and rope for that stage's group-7 recipe,
 * turning green when enough is owned. It also reads the first recipe in each of groups 8 to 11,
 * shows one material count and a level name for each, and toggles their start and lock buttons
 * from GameLevel.IsLockGameLevel. Those levels are kept in levels for OnHandleBtnStart, which uses
 * the clicked button's name as the index and launches stage level plus 100.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hlw3_Mix : MonoBehaviour {
	[SerializeField]
	private UILabel label_title;
	[SerializeField]
	private UILabel[] labels;

    [SerializeField]
    private UILabel[] label_nums;
    [SerializeField]
    private UILabel[] label_level;

    private List<int> levels;

    [SerializeField]
    private GameObject[] btn_nulock;
    [SerializeField]
    private GameObject[] btn_lock;

    GameLevel gameLevel;

	void Start() {
        // The GameLevel reference is read from the map's guanqia object. OnEnable repeats the
        // lookup because it runs before Start on the first activation.
        gameLevel = MapControl.Instance.guanqia.GetComponent<GameLevel>();
    }
    private void OnEnable()
	{
        if(gameLevel == null)
        {
            gameLevel = MapControl.Instance.guanqia.GetComponent<GameLevel>();
        }
		// The next stage is BuildBridge+1. With a value of 3, the title shows 4 and recipe 4 is
		// loaded.
		int index = StageManager.Instance.BuildBridge;
        label_title.text = string.Format(Localization.Get("Map_MixTitle"), index + 1);
        MixInfo info = ComponentMgr.Instance.GetMixInfo(7,index + 1);
        int wood = info.listMixComponent[0].Count;
        int iron = info.listMixComponent[1].Count;
        int stone = info.listMixComponent[2].Count;
        int rope = info.listMixComponent[3].Count;
        // Each material label reads owned/required, for example 12/10 shown in green.
        labels[0].text = ComponentMgr.Instance.woodNum.ToString() + "/" + wood.ToString();
        if(ComponentMgr.Instance.woodNum >= wood)
        {
            labels[0].color = Color.green;
        }
        else
        {
            labels[0].color = Color.white;
        }
        labels[1].text = ComponentMgr.Instance.ironNum.ToString() + "/" + iron.ToString();
        if(ComponentMgr.Instance.ironNum >= iron)
        {
            labels[1].color = Color.green;
        }
        else
        {
            labels[1].color = Color.white;
        }
        labels[2].text = ComponentMgr.Instance.stoneNum.ToString() + "/" + stone.ToString();
        if(ComponentMgr.Instance.stoneNum >= stone)
        {
            labels[2].color = Color.green;
        }
        else
        {
            labels[2].color = Color.white;
        }
        labels[3].text = ComponentMgr.Instance.ropeNum.ToString() + "/" + rope.ToString();
        if(ComponentMgr.Instance.ropeNum >= rope)
        {
            labels[3].color = Color.green;
        }
        else
        {
            labels[3].color = Color.white;
        }

        levels = new List<int>(4);

        // Each of groups 8 to 11 shows a different material slot: doll slot 0, rocket 1, bike 2
        // and cloud 3.
        MixInfo doll = ComponentMgr.Instance.getMixItms(8)[0];
        label_nums[0].text = doll.listMixComponent[0].Count.ToString();
        label_level[0].text = string.Format(Localization.Get("BuildBirdge_level" + doll.level.ToString()));
        levels.Add(doll.level);

        // The IsLockGameLevel result is used as-is for the start button and negated for the lock
        // button.
        bool isUnlock = gameLevel.IsLockGameLevel(doll.level);
        btn_nulock[0].SetActive(isUnlock);
        btn_lock[0].SetActive(!isUnlock);

        MixInfo rocket = ComponentMgr.Instance.getMixItms(9)[0];
        label_nums[1].text = rocket.listMixComponent[1].Count.ToString();
        label_level[1].text =string.Format(Localization.Get("BuildBirdge_level" + rocket.level.ToString()));
        levels.Add(rocket.level);

        bool isUnlockRocket = gameLevel.IsLockGameLevel(rocket.level);
        btn_nulock[1].SetActive(isUnlockRocket);
        btn_lock[1].SetActive(!isUnlockRocket);

        MixInfo bike = ComponentMgr.Instance.getMixItms(10)[0];
        label_nums[2].text = bike.listMixComponent[2].Count.ToString();
        label_level[2].text = string.Format(Localization.Get("BuildBirdge_level" + bike.level.ToString()));
        levels.Add(bike.level);

        bool isUnlockBike = gameLevel.IsLockGameLevel(bike.level);
        btn_nulock[2].SetActive(isUnlockBike);
        btn_lock[2].SetActive(!isUnlockBike);

        MixInfo cloud = ComponentMgr.Instance.getMixItms(11)[0];
        label_nums[3].text = cloud.listMixComponent[3].Count.ToString();
        label_level[3].text = string.Format(Localization.Get("BuildBirdge_level" + cloud.level.ToString()));
        levels.Add(cloud.level);

        bool isUnlockCloud = gameLevel.IsLockGameLevel(cloud.level);
        btn_nulock[3].SetActive(isUnlockCloud);
        btn_lock[3].SetActive(!isUnlockCloud);

    }

    /// <summary>
    /// The list is dropped here and rebuilt on the next enable, so OnHandleBtnStart relies on the
    /// panel being active.
    /// </summary>
    void OnDisable()
    {
        levels.Clear();
        levels = null;
    }

    public void OnHandleBtnStart(GameObject go)
    {
        // The button's GameObject name must parse to 0 to 3, matching the order doll, rocket,
        // bike, cloud. A stored level of 5 becomes stage 105.
        int levelTmp = levels[int.Parse(go.name)] + 100;
        // Goes on only when IsLockGameLevel is true for that level, the same test that showed the
        // start button.
        if(!gameLevel.IsLockGameLevel(levelTmp - 100))
        {
            return;
        }
        StageManager.Instance.prepareStageIndex = levelTmp;
        StageManager.Instance.mapStageIndex = levelTmp;
        bool isCamConvert = false;
        // Stages 101 to 110 keep isCamConvert false, and 111 to 120 set it true. Any other value
        // also leaves it false.
        switch(levelTmp)
        {
            case 101:
            case 102:
            case 103:
            case 104:
            case 105:
            case 106:
            case 107:
            case 108:
            case 109:
            case 110:
                isCamConvert = false;
                break;
            case 111:
            case 112:
            case 113:
            case 114:
            case 115:
            case 116:
            case 117:
            case 118:
            case 119:
            case 120:
                isCamConvert = true;
                break;
            default:
                break;
        }
        // The home view is switched first, then the map moves to the collect view and shows its
        // centre.
        HomeMgr.Instance.ChangeHome(isCamConvert);
        Debug.LogError("mStageIndex :: " + levelTmp);

        MapInstance.Instance.OnHandleBtnToCollect();
        MapInstance.Instance.SetCenterVisible(true);
    }
}
