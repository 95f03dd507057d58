/*
 * HUD window for a run. Init chooses the camera intro and the delay before running starts from the
 * stage type, plays a random role voice in the fallback branch, and initializes the sub-panels.
 * OnShow and OnHide add and remove the same event handlers. The RealStart event from SimDriving
 * sets up skill progress and the rival's icon. In versus play, Update positions the rival icon.
 * Both OnHide and OnDestroy store the first-entry flag.
 */
using System;
using UnityEngine;

public class UIRunnerWindow : UIDisplayBase
{
    [SerializeField]
    [Header("被抓角色语音")]
    private AudioClip[] roleSound;
    [Header("被抓角色语句播放延时")]
    [SerializeField]
    private float delay;

    [SerializeField]
    private SubUIInteractOnEatBossGold OnEatBossDropGold;
    [SerializeField]
    private SubUIInteractOnEatBossJewel suOnEatBossDropJewel;
    [SerializeField]
    private SubUIInteractKick suKickBallTip;
    [SerializeField]
    private SubUIInteractSkill suSkillProgress;
    [SerializeField]
    private UIInteractPropCollect suCollect;
    [SerializeField]
    private SubUIInteractCollectSuccess suCollectSuccess;
    [SerializeField]
    private SubUIInteractExtraScore suExtraScore;
    [SerializeField]
    private Transform eraser_smoke_pos;

    [SerializeField]
    private UISprite AIIcon;

    private void Update()
    {
        // The icon is updated only in versus play while the AI is alive; otherwise it keeps its
        // last state.
        if (Global.Instance.fightAgainst && AvatarAI.Instance!=null && !AvatarAI.Instance.isDie())
        {
            // The icon appears while the AI's pelvis is behind the player on Z. Its x is scaled by
            // 50, so an AI at x = 1.2 gives a local x of 60.
            if (AvatarAI.Instance.PelvisPosition.z < SimDriving.Position.z)
            {
                AIIcon.gameObject.SetActive(true);
                Vector3 cc = AIIcon.transform.localPosition;
                cc.x = AvatarAI.Instance.PelvisPosition.x*50f;
                AIIcon.transform.localPosition = cc;
            }
            else
            {
                AIIcon.gameObject.SetActive(false);
            }
        }
    }

    protected override void Init()
    {
        StageManager.StageType stageType = SceneManager.Instance.GetCurrentStageType();

        if (stageType == StageManager.StageType.Normal)
        {
            CameraAnim.Instance.playAnim(CameraAnim.AnimId.StartRunning_Normal);
            // Normal stages start running after 1.5 seconds, while Training and fightAgainst
            // stages start at once.
            StartCoroutine(SimDriving.Instance.StartRunning_Coroutine(1.5f));
        }
        else if (stageType == StageManager.StageType.Training)
        {
            CameraAnim.Instance.playAnim(CameraAnim.AnimId.StartRunning_Normal);
            StartCoroutine(SimDriving.Instance.StartRunning_Coroutine(0));
        }
        else if (stageType == StageManager.StageType.fightAgainst)
        {
            CameraAnim.Instance.playAnim(CameraAnim.AnimId.StartRunning_Fightning);
            StartCoroutine(SimDriving.Instance.StartRunning_Coroutine(0));
        }
        else
        {
            // This branch covers every other stage type. The delay is 0.3 seconds until the
            // first-entry flag is stored and 1.5 seconds after that.
            if (!PlayerData.GetBool(SceneGen.TheFirstEnterGame,false))
            {
                SceneGen.Instance.PlayerRunningDelay = 0.3f;
            }
            else
            {
                SceneGen.Instance.PlayerRunningDelay = 1.5f;
            }

            CameraAnim.Instance.playAnim(CameraAnim.AnimId.StartRunning_Endless);
            StartCoroutine(SimDriving.Instance.StartRunning_Coroutine(SceneGen.Instance.PlayerRunningDelay));

            if (roleSound != null && roleSound.Length > 0)
            {
                // The int Range excludes its upper bound, so num is always a valid index; a null
                // clip plays no voice.
                int num = UnityEngine.Random.Range(0, roleSound.Length);
                if (roleSound[num] != null)
                {
                    SoundEffComp.AddSound(gameObject, roleSound[num], delay);
                }
            }
        }

        // suSkillProgress is not initialized here; RealStart does that.
        OnEatBossDropGold.Init();
        suOnEatBossDropJewel.Init();
        suKickBallTip.Init();
        suCollect.Init();
        suCollectSuccess.Init();

        // Versus stages never call Init on the extra-score panel; the others show the rivals to
        // catch.
        if (stageType != StageManager.StageType.fightAgainst)
        {
            suExtraScore.Init();
            CatchingList.Instance.Request();
        }
    }

    public void RealStart()
    {
        Debugger.Log("RealStart");
        suSkillProgress.Init();
        if (AvatarAI.Instance)
        {
            // The sprite name is built from RoleIndex, so index 2 gives "ai_avatar_2";
            // MakePixelPerfect then sizes the sprite to match.
            AIIcon.spriteName = "ai_avatar_" + AvatarAI.RoleIndex;
            AIIcon.MakePixelPerfect();
        }
    }

    protected override void OnShow()
    {
        // Each subscription here is removed in OnHide.
        GlobalDispatcher.registEvent(SimDriving.Event_AutoRevive, cb_revive);
        GlobalDispatcher.registEvent(TrainMoveCollider.Event_TrainMove, cb_showTrainMove);
        WeeklyCollectSystem.Instance.OnFinish += cb_weeklyOnFinish;
        SimDriving.Instance.RealStart += RealStart;
    }

    protected override void OnHide()
    {
        GlobalDispatcher.removeEvent(SimDriving.Event_AutoRevive, cb_revive);
        GlobalDispatcher.removeEvent(TrainMoveCollider.Event_TrainMove, cb_showTrainMove);
        WeeklyCollectSystem.Instance.OnFinish -= cb_weeklyOnFinish;
        GlobalTemp.Instance.trainSkillObj = null;

        // Storing this flag makes every later endless run use the 1.5-second start delay.
        PlayerData.SetBool(SceneGen.TheFirstEnterGame,true);
        // SimDriving may already be gone when the window hides, so it is checked before
        // unsubscribing.
        if (SimDriving.Instance)
        {
            SimDriving.Instance.RealStart -= RealStart;
        }
    }

    private void OnDestroy()
    {
        // Sub-panels are purged only when the base class reports that Init ran.
        if (bInited)
        {
            OnEatBossDropGold.Pruge();
            suOnEatBossDropJewel.Pruge();
            suKickBallTip.Pruge();
            suSkillProgress.Pruge();
            suCollect.Pruge();
            suCollectSuccess.Pruge();
            suExtraScore.Pruge();
        }
        PlayerData.SetBool(SceneGen.TheFirstEnterGame, true);
    }

    private void cb_revive(Events.IEvent e)
    {
        UIReviveSkillEffect.Show(transform);
    }
    private void cb_showTrainMove(Events.IEvent e)
    {
        // The as-cast yields null for any other event type.
        EventTrainMove te = e as EventTrainMove;
        UITrainWindow.ShowGuide(transform, te);
    }

    private void cb_weeklyOnFinish()
    {
        UITipMount.ShowTextTip(Localization.Get("WeeklyCollectTip_Finish"));
    }
}
