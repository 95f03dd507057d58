/*
 * Lights the roulette's parts one by one as the extra-score stage rises, and hides itself once
 * real score mode has run for FloatPeriod seconds. Stage changes arrive through a global event
 * while the object is enabled. Each change restarts the timer and the lighting coroutine.
 */
using UnityEngine;
using System.Collections;

public class SubUIExtraScore : UIDisplayBase
{
    private float FloatTimer = 0;

    [Header("转盘")]
    public GameObject Roulette;
    [System.Serializable]
    public class RoulettePart
    {
        public UILabel label;
        public UISprite back;
        public void Switch(bool on)
        {
            label.enabled = on;
            back.enabled = on;
        }
    }
    [Header("指向转盘每一片的值")]
    public System.Collections.Generic.List<RoulettePart> ListRoulettParts;
    private int CurrentStage = 0;

    [Header("开场时UI显示的时间")]
    public float FloatPeriod = 5f;
    [Header("亮灯的时间间隔")]
    public float OnInterval = 0.2f;

    protected override void Init()
    {
        Roulette.SetActive(false);
        foreach (var v in ListRoulettParts)
        {
            v.Switch(false);
        }
        FloatTimer = 0;
        CurrentStage = 0;
        // Only parts that both exist and have a stage get labels. Part i shows ListTimes[i + 1],
        // so ListTimes needs at least iMax + 1 entries.
        int iMax = Mathf.Min(ListRoulettParts.Count, ExtraScore.Instance.MaxStages);
        for (int i = 0; i < iMax; ++i)
        {
            ListRoulettParts[i].label.text = "+" + (ExtraScore.Instance.ListTimes[i + 1]).ToString();
        }
        // The start props fire as the run's window opens, before this part is made: it lights
        // up to the stage they reached.
        if (ExtraScore.Instance.CurrentStage > 0)
        {
            handleOnStageUpgrade(new Event_int(ExtraScore.Instance.CurrentStage));
        }
    }

    void OnEnable()
    {
        // The handler is registered only while the object is enabled, so after Update deactivates
        // it, later stage changes are not shown.
        GlobalDispatcher.registEvent("Key_ExtraScoreStageChange", handleOnStageUpgrade);
    }
    void OnDisable()
    {
        GlobalDispatcher.removeEvent("Key_ExtraScoreStageChange", handleOnStageUpgrade);
    }
    private void handleOnStageUpgrade(Events.IEvent e)
    {
        Roulette.SetActive(true);
        int iDestStage = e.getInt();
        FloatTimer = 0;
        // Stopping by name before starting again keeps a single lighting run, which resumes from
        // CurrentStage.
        this.StopCoroutine("TurnOnParts_Coroutine");
        this.StartCoroutine("TurnOnParts_Coroutine", iDestStage);
    }
    private IEnumerator TurnOnParts_Coroutine(int iDestStage)
    {
        if (iDestStage <= CurrentStage)
            yield break;
        // Going from stage 0 to 3, parts 0, 1 and 2 light OnInterval seconds apart and
        // CurrentStage ends at 2. Parts beyond the list are skipped.
        for (int iStage = CurrentStage; iStage < iDestStage && iStage < ListRoulettParts.Count; ++iStage)
        {
            ListRoulettParts[iStage].Switch(true);
            CurrentStage = iStage;
            yield return new WaitForSeconds(OnInterval);
        }
    }

    void Update()
    {
        if(SimDriving.Instance.IsInRealScoreMode)
        {
            // FloatTimer counts only in real score mode and is reset by each stage change, so the
            // window closes FloatPeriod seconds after the last upgrade.
            if ((FloatTimer += Time.deltaTime) >= FloatPeriod)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
