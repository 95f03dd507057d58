/*
 * Shows progress and stars for the three missions of a stage during a run. Awake keeps the panel
 * active only for Normal stages. It also swaps two sets of objects in opposite directions and
 * moves the gold counter and the portrait to their stage anchors. Each frame, Update reads the
 * scene's missions and rewrites a label only when that mission's count has changed. It lights a
 * star once its target is reached.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIDisplayTaskProc : MonoBehaviour
{
    [SerializeField]
    private UISprite icon1;
    [SerializeField]
    private UISprite icon2;
    [SerializeField]
    private UISprite icon3;
    [SerializeField]
    private UILabel proc1;
    [SerializeField]
    private UILabel proc2;
    [SerializeField]
    private UILabel proc3;
    [Header("需要3种星星")]
    [SerializeField]
    private List<UISprite> starSprite;
    [Header("关卡模式需要隐藏的对象")]
    [SerializeField]
    private List<GameObject> HideGO;
    [Header("关卡模式需要显现的对象")]
    [SerializeField]
    private List<GameObject> GO;
    [Header("金币")]
    [SerializeField]
    private GameObject goldGO;
    [Header("关卡模式下 金币的位置")]
    [SerializeField]
    private GameObject goldPos_stage;
    [Header("人物头像")]
    [SerializeField]
    private GameObject CatchingIconGO;
    [Header("关卡模式下 人物头像的位置")]
    [SerializeField]
    private GameObject CatchingIconGOPos_stage;

    /// <summary>
    /// Latches for each mission: once a star is set, its sprite is never touched again.
    /// </summary>
    private bool[] stars = new bool[] { false, false, false };
    /// <summary>
    /// Starts at -1 so that the first pass writes the label even when the count is 0.
    /// </summary>
    private int[] lastMissionCount = new int[] { -1, -1, -1 };
    private UILabel[] labs = new UILabel[3] { null, null, null };
    /// <summary>
    /// Reused buffer that builds the label text on each change without creating new strings piece
    /// by piece.
    /// </summary>
    private StringBuilder strBuffer = new StringBuilder(128);

    private void Awake()
    {
        bool isnormalstage = SceneManager.Instance.GetCurrentStageType() == StageManager.StageType.Normal;
        gameObject.SetActive(isnormalstage);
        if (isnormalstage)
        {
            this.Update();
        }
        {
            labs[0] = proc1;
            labs[1] = proc2;
            labs[2] = proc3;
        }

        stars[0] = false;
        stars[1] = false;
        stars[2] = false;

        // Objects in HideGO are hidden in Normal stages and shown otherwise; objects in GO do the
        // opposite.
        foreach (GameObject obj in HideGO)
        {
            obj.SetActive(!isnormalstage);
        }
        foreach (GameObject obj in GO)
        {
            obj.SetActive(isnormalstage);
        }

        if (isnormalstage)
        {
            goldGO.transform.position = goldPos_stage.transform.position;
            CatchingIconGO.transform.position = CatchingIconGOPos_stage.transform.position;
        }
    }

    private void OnEnable()
    {
        SceneStageMissionItem[] items = SceneStageMissionItem.CurrentSceneMissions;
    }
    
    void Update()
    {
        SceneStageMissionItem[] items = SceneStageMissionItem.CurrentSceneMissions;
        int curNum = 0;
        int endNum = 0;
        // Expects CurrentSceneMissions to hold at least three items.
        for (int i = 0; i < 3; i++)
        {
            endNum = items[i].mission.missonCount;
            // A finished mission shows its target as the current count, so the label reads, for
            // example, 10/10.
            if (items[i].finish)
            {
                curNum = items[i].mission.missonCount;
            }
            else
            {
                curNum = items[i].curNum;
            }

            if (curNum != lastMissionCount[i])
            {
                // lastMissionCount changes only when a label is actually written, so a disabled
                // label is tried again on later frames.
                if (labs[i] && labs[i].enabled)
                {
                    lastMissionCount[i] = curNum;
                    strBuffer.Length = 0;
                    strBuffer.Append(IntToString.Get(curNum));
                    strBuffer.Append('/');
                    strBuffer.Append(IntToString.Get(endNum));
                    // Only the second mission gets the localized score suffix, for example
                    // "120/500 " followed by that text.
                    if (i == 1)
                    {
                        strBuffer.Append(" " + Localization.Get("Against_Desc_Score"));
                    }
                    labs[i].text = strBuffer.ToString();
                }
            }

            // The star check does not depend on the label. A finished mission always meets it,
            // because curNum equals endNum.
            if (curNum >= endNum && !stars[i])
            {
                stars[i] = true;
                starSprite[i].spriteName = "xing";
            }
        }
    }
}
