/*
 * Shows a panel for one score entry, driven by events whose payload carries the next entry. An
 * arriving entry appears at once if nothing is shown; otherwise the current panel starts its
 * fade-out tweeners and the new entry waits in nextInfo until Emerge runs. Emerge promotes the
 * waiting entry, replays the entrance tweeners and fills the labels. Each frame, Update replaces
 * the score with the remaining gap to the running score and, once that gap is zero, asks
 * CatchingList for the next entry.
 */
using UnityEngine;

public class CatchingIcon : MonoBehaviour {

    public GameObject Panel;

    [Header("信息来源")]
    [SerializeField]
    private UILabel sourceLabel;

    [Header("角色图标")]
    [SerializeField]
    private UISprite RoleIcon;

    [Header("分数")]
    [SerializeField]
    private UILabel scoreLabel;

    [Header("角色名")]
    [SerializeField]
    private UILabel nameLabel;

    /// <summary>
    /// curInfo is what the panel shows; nextInfo is the entry awaiting Emerge.
    /// </summary>
    private CatchingList.CatchingInfo curInfo = null;
    private CatchingList.CatchingInfo nextInfo = null;
    /// <summary>
    /// Set by FadeOut and cleared by Emerge, it keeps Update from requesting another entry during a
    /// fade-out.
    /// </summary>
    private bool IsFadingOut = false;

    [Header("出现时的位置Tweener")]
    [SerializeField]
    private UITweener Emerge_PosTweener = null;

    [Header("出现时的渐隐Tweener")]
    [SerializeField]
    private UITweener Emerge_AlphaTweener = null;

    [Header("消失时的位置Tweener")]
    [SerializeField]
    private UITweener FadeOut_PosTweener = null;

    [Header("消失时的渐隐Tweener")]
    [SerializeField]
    private UITweener FadeOut_AlphaTweener = null;
    void OnEnable()
    {
        // State is reset on each enable, and the panel starts hidden until the first entry
        // arrives.
        curInfo = null;
        nextInfo = null;
        IsFadingOut = false;

        GlobalDispatcher.registEvent("Key_ShowNextCatching", handleOnNewInfo);

        Panel.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        GlobalDispatcher.removeEvent("Key_ShowNextCatching", handleOnNewInfo);
    }

    void handleOnNewInfo(Events.IEvent e)
    {
        // A missing or mistyped payload yields null, which Emerge later handles by hiding the
        // panel.
        nextInfo = e.getObject() as CatchingList.CatchingInfo;

        if (curInfo == null)
        {
            Emerge();
        }
        else
        {
            FadeOut();
        }
    }

    void SetInfo()
    {
        if (curInfo == null)
            return;

        string sourceStr = string.Empty;
        switch (curInfo.source)
        {
            case CatchingList.CatchingSource.ArenaLadder:
                sourceStr = Localization.Get("SourceArena");
                break;

            case CatchingList.CatchingSource.GlobalLadder:
                sourceStr = Localization.Get("SourceGlobalLadder");
                break;

            case CatchingList.CatchingSource.FriendLadder:
                sourceStr = Localization.Get("SourceFriends");
                break;

            case CatchingList.CatchingSource.SelfRecord:
                sourceStr = Localization.Get("SourceSelf");
                break;
        }

        sourceLabel.text = sourceStr;

        nameLabel.text = curInfo.info.AvatarName;
        scoreLabel.text = curInfo.info.Score.ToString();

        RoleInfo roleInfo = RoleManager.Instance.GetRoleInfoByIndex(curInfo.info.Role);
        if (roleInfo != null)
        {
            RoleIcon.spriteName = roleInfo.PicName;
        }
        else
        {
            // An unknown role index falls back to the user's own avatar sprite.
            RoleIcon.spriteName = UserInfo.AvatarHead;
        }
    }

    public void Emerge()
    {
        IsFadingOut = false;

        Panel.SetActive(true);
        curInfo = nextInfo;
        nextInfo = null;

        if (curInfo != null)
        {
            Emerge_PosTweener.ResetToBeginning();
            Emerge_PosTweener.enabled = true;

            Emerge_AlphaTweener.ResetToBeginning();
            Emerge_AlphaTweener.enabled = true;

            SetInfo();
        }
        else
        {
            Panel.SetActive(false);
        }
    }

    public void FadeOut()
    {
        IsFadingOut = true;

        FadeOut_PosTweener.ResetToBeginning();
        FadeOut_PosTweener.enabled = true;

        FadeOut_AlphaTweener.ResetToBeginning();
        FadeOut_AlphaTweener.enabled = true;
    }

    void Update()
    {
        if (curInfo != null)
        {
            int sceneScore = (int)SceneManager.Instance.RunningScore_BeforeBuff;
            // Example: an entry score of 1200 and a running score of 950 show 250; a running score
            // of 1300 clamps to 0.
            int value = Mathf.Max(curInfo.info.Score - sceneScore, 0);

            scoreLabel.text = value.ToString();

            if (value <= 0 && IsFadingOut == false)
            {
                CatchingList.Instance.ShowNext();
            }
        }
    }
}
