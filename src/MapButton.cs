/*
 * Drives one stage button on the level map, where stage 101 is GameLevel level 1. setup stores the
 * stage id and calls fresh, which reads star counts from starMgr to set the button's lock state
 * and star logo. A click records the stage in StageManager, switches the home view according to
 * the stage range, and shows the map center. Update shrinks the matching map button while it is
 * held.
 */
using UnityEngine;

public class MapButton : MonoBehaviour {

    private int mStageIndex;

    private UIButton myButton;


    private GameLevel gameLevel;
	// Use this for initialization
	void Start () {
        myButton = transform.GetComponent<UIButton>();
        gameLevel = MapControl.Instance.guanqia.GetComponent<GameLevel>();
    
	}

    public void setup(int stageIndex)
    {
        // setup can run before Start, so gameLevel is fetched here if it is still unset.
        if (gameLevel == null)
        {
            gameLevel = MapControl.Instance.guanqia.GetComponent<GameLevel>();
        }
        this.mStageIndex = stageIndex;
        if (this.mStageIndex > 101)
        {
            int preValveStarCount = Global.Instance.starMgr.getStarByStageId(this.mStageIndex - 1);
            
            int curValveStarCount = Global.Instance.starMgr.getStarByStageId(this.mStageIndex);
            
        }

        fresh();
    }

    public void fresh()
    {
        //解锁1关
        if (this.mStageIndex <= 101) // 1关
        {
            // Level 1 is always unlocked, without the effect, and shows its own stars.
            int curValveStarCount = Global.Instance.starMgr.getStarByStageId(101);

            if (gameLevel)
            {
                gameLevel.UnlockGameLevel(1, false);
                gameLevel.Finish_StarLogo(1, curValveStarCount);
                Debug.Log("gameLevel is not null "+curValveStarCount);
            }
            else {
                Debug.Log("gameLevel is null");
            }
        }
        else // 2关~ 20关
        {
            // Stage ids map to levels by subtracting 100, so stage 112 is level 12. A stage
            // unlocks once the previous stage has at least one star.
            int preValveStarCount = Global.Instance.starMgr.getStarByStageId(this.mStageIndex - 1);
            //解锁1关时，此关星级代表已经通关
            //前一关没有3星时，是否通过此函数是否能修改桥星级(ChapterController-GetChapterStar())
            if (preValveStarCount >= 1)
            {//如果前一关星数>=1 则解锁此关
                // Levels above 10 stay at zero stars while BuildBridge is below 11. For example,
                // stage 112 with BuildBridge 8 gives Finish_StarLogo(12, 0).
                if (StageManager.Instance.BuildBridge < 11 && this.mStageIndex - 100 > 10)//桥是否修建完成
                {
                    gameLevel.Finish_StarLogo( this.mStageIndex - 100, 0);
                }
                else
                {
                    //按钮 true：解锁特效 false：无特效
                    //strat---修复减星级BUG
                    int curValveStarCount = Global.Instance.starMgr.getStarByStageId(this.mStageIndex);

                    // The unlock effect plays only when IsSuccessStage is false, the stage has
                    // fewer than 3 stars, and IsAwardStage is set. Both flags are then flipped, so
                    // later refreshes draw the button without the effect.
                    if (!StageManager.Instance.IsSuccessStage && curValveStarCount < 3 && StageManager.Instance.IsAwardStage)
                    {
                        gameLevel.UnlockGameLevel(this.mStageIndex - 100, true);
                        StageManager.Instance.IsSuccessStage = true;
                        StageManager.Instance.IsAwardStage = false;
                    }
                    else
                    {
                        gameLevel.UnlockGameLevel(this.mStageIndex - 100, false);
                    }

                    gameLevel.Finish_StarLogo( this.mStageIndex - 100,curValveStarCount);
                    //end---
                }
                
                
            }
            else
            {
                gameLevel.Finish_StarLogo(this.mStageIndex - 100,  0);
            }
        }
    }

    public void handleOnClick()
    {
        // Continues only when IsLockGameLevel returns true for this level.
        if (!gameLevel.IsLockGameLevel(this.mStageIndex - 100))
        {
            return;
        }
        
        StageManager.Instance.prepareStageIndex = this.mStageIndex;
        StageManager.Instance.mapStageIndex = this.mStageIndex;
        bool isShowHlw3_NewPrepare = false;

        // Stages 101 to 110 pass false to ChangeHome and 111 to 120 pass true; any other id keeps
        // false.
        switch (this.mStageIndex)
        {
            case 101://葫芦娃2
            case 102://葫芦娃2
            case 103://葫芦娃2
            case 104://葫芦娃2
            case 105://葫芦娃2
            case 106://葫芦娃2
            case 107://葫芦娃2 树根
            case 108://葫芦娃2
            case 109://葫芦娃2
            case 110://葫芦娃2
                isShowHlw3_NewPrepare = false;
                break;
            case 111://葫芦娃3
            case 112://葫芦娃3
            case 113://葫芦娃3
            case 114://葫芦娃3
            case 115://葫芦娃3
            case 116://葫芦娃3
            case 117://葫芦娃3
            case 118://葫芦娃3
            case 119://葫芦娃3
            case 120://葫芦娃3
                isShowHlw3_NewPrepare = true;
                break;
        }
        HomeMgr.Instance.ChangeHome(isShowHlw3_NewPrepare);
        Debug.LogError("mStageIndex :: " + this.mStageIndex);
       MapInstance.Instance.SetCenterVisible(true);
     }

    void Update()
    {
        // Buttons whose stage was never set above 100 are skipped.
        if (this.mStageIndex <= 100)
        {
            return;
        }
        
        if (myButton.state == UIButtonColor.State.Pressed && gameLevel.IsLockGameLevel(this.mStageIndex - 100))
        {
            // The button list is sorted by z, so stage 101 is index 0. The pressed scale is 0.95 ×
            // 5 = 4.75, against a resting scale of 5.
            MapControl.Instance.GetButtonsTf()[this.mStageIndex - 101].localScale = new Vector3(0.95f, 0.95f, 0.95f) * 5;
        }
        else
        {
            MapControl.Instance.GetButtonsTf()[this.mStageIndex - 101].localScale = Vector3.one * 5;
        }
    }

}
