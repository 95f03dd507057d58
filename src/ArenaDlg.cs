/*
 * Drives the arena ranking dialog. On start, if an event is active, it shows a loading view, runs
 * the ladder query coroutine and, on success, shows the content and calls Refresh. Refresh fills
 * the event name, awarding sprite, countdown, award button and the player's rank and score. It
 * then merges the leading and lower rank lists into one ordered list, creates a row per entry plus
 * an optional separator, and stacks the rows in the scroll view near the player's row. The award
 * handler either opens a player info panel or requests the award, whose result credits jewels and
 * coins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DotaProto;

public class ArenaDlg : MonoBehaviour
{
    [SerializeField] private UIFestivalItem prefab;
    [SerializeField] private GameObject loading;
    [SerializeField] private GameObject networkError;
    [SerializeField] private GameObject content;
    [SerializeField] private UIScrollView scroll;
    [SerializeField] private UIArenaRuleDlg ruleDlg;
    [SerializeField] private UILabel myRank;
    [SerializeField] private UILabel myCount;
    [SerializeField] private UILabel actName;
    [SerializeField] private UISprite awardingState;
    [SerializeField] private UIFestrivlPlayerInfo playerPrefab;
    [SerializeField] private NSArena.UILeftTime leftTime;
    [SerializeField] private NSArena.UIAwardButton awardBtn;

    private List<UIFestivalItem> itemList;
    /// <summary>
    /// Index in the merged list before which a separator row is inserted; 0 means no separator.
    /// </summary>
    private int splitIndex;

    void Start()
    {
        prefab.gameObject.SetActive(false);
        // Starting disabled keeps the button disabled when no event is active and Start returns
        // early.
        awardBtn.SetState(NSArena.UIAwardButton.State.Disabled);

        if (!Arena.HasActiveEvent())
        {
            return;
        }

        content.SetActive(false);
        networkError.SetActive(false);
        loading.SetActive(true);

        // Any result other than Succeeded is ignored here, so the loading view stays until
        // cb_NetworkError switches to the error view.
        StartCoroutine(Arena.instance.QueryArenaLadder_Coroutine(res =>
        {
            if (res == Respond_S2C.Succeeded)
            {
                content.SetActive(true);
                networkError.SetActive(false);
                loading.SetActive(false);
                Refresh();
            }
        }));
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable so only an enabled dialog reacts to network errors.
        Arena.onNetworkError += cb_NetworkError;
    }

    void OnDisable()
    {
        Arena.onNetworkError -= cb_NetworkError;
    }

    // UI交互
    public void hanleOnRule()
    {
        UIArenaRuleDlg dlg = CommonFunctions.CreateGO(ruleDlg);
        CommonFunctions.ResetTransform(dlg.transform, transform);
        dlg.Show();
    }

    // UI交互
    public void handleOnGet()
    {
        var arenaInfo = Arena.ActiveEvent;
        var arenaRank = Arena.LadderInfo;
        // A rank of 0 or below means the player is not on the ladder, so there is nothing to
        // claim.
        if (arenaInfo == null || arenaRank == null || arenaRank.Me == null || arenaRank.Me.Rank <= 0)
        {
            return;
        }

        var myrank = arenaRank.Me.Rank;
        // Ranks within RealAwardUpRank open the player info panel instead of sending a request;
        // for example, with RealAwardUpRank 3, rank 2 opens the panel and rank 5 requests the
        // award.
        if (myrank <= arenaInfo.RealAwardUpRank)
        {
            var info = CommonFunctions.CreateGO(playerPrefab);
            CommonFunctions.ResetTransform(info.transform, transform);
            info.ShowPlayerInfo(UIFestrivlPlayerInfo.Type.Arena, 0);
            info.gameObject.SetActive(true);
        }
        else
        {
            // Waiting blocks repeat clicks while the request runs; only a failed result re-enables
            // the button, while success leaves it Waiting.
            awardBtn.SetState(NSArena.UIAwardButton.State.Waiting);
            StartCoroutine(Arena.instance.RequestArenaAward_Coroutine(OnRequestAwardResult));
        }
    }

    void OnRequestAwardResult(RequestCollectRankAward data)
    {
        if (data.result == Respond_S2C.Succeeded)
        {
            int count_jewel = data.RewardJewel;
            int count_coin = data.RewardCoin;

            var showItems = new List<BaseItem>();
            // Each positive amount is credited locally and added to a single award popup; zero
            // amounts are skipped.
            if (count_jewel > 0)
            {
                JewelMgr.Instance.AddJewel(count_jewel);
                showItems.Add(BaseItem.Create(ItemType.Prop, SysConfig.Instance.IdMap_JewelItem, count_jewel));
            }

            if (count_coin > 0)
            {
                GoldMgr.Instance.AddCoins(count_coin);
                showItems.Add(BaseItem.Create(ItemType.Prop, SysConfig.Instance.IdMap_CoinItem, count_coin));
            }

            AwardInfo.ShowAwardList(showItems);
        }
        else
        {
            awardBtn.SetState(NSArena.UIAwardButton.State.Enabled);
        }
    }

    // 错误回调
    private void cb_NetworkError()
    {
        content.SetActive(false);
        networkError.SetActive(true);
        loading.SetActive(false);
    }

    // 排行榜刷新
    private void Refresh()
    {
        var ladder = Arena.ActiveEvent;
        var ranklist = Arena.LadderInfo;
        if (ladder == null || ranklist == null)
        {
            return;
        }

        actName.text = ladder.Headline;
        awardingState.enabled = (Arena.QueryState() == Arena.State.Awarding);
        leftTime.SetTime(ladder);

        RefreshAwardBtnState(ranklist.Me.Rank, ladder, ranklist.AwardInfo);

        // For example, with RankDisplayCount 100, rank 150 shows the no-award text and rank 40
        // shows the rank.
        if (ranklist.Me.Rank < 1 || ranklist.Me.Rank > ladder.RankDisplayCount)
        {
            myRank.text = string.Format(Localization.Get("CollectRank_NoAward"));
        }
        else
        {
            myRank.text = string.Format(Localization.Get("CollectRank_MyRank"), ranklist.Me.Rank);
        }
        myCount.text = ranklist.Me.Score.ToString();

        itemList = new List<UIFestivalItem>();
        List<LadderRowInfo> itemsInfo;
        splitIndex = Combin(ranklist.LeadingRanks, ranklist.LowerRanks, out itemsInfo);
        // myPos is the player's index in itemsInfo, or 0 if the player is absent.
        int myPos = CreateItemsByList(itemsInfo, itemList, splitIndex);

        Repos(myPos);
    }

    private void RefreshAwardBtnState(int rank, ArenaInfo info, CollectAwardInfo awardInfo)
    {
        var state = NSArena.UIAwardButton.State.Disabled;
        var curState = Arena.QueryState();
        // Outside Awarding the button stays Disabled. For example, with RealAwardUpRank 3 and a
        // last tier UpRank of 50: rank 2 is Enabled, rank 10 is Enabled or Waiting once Awarded,
        // and rank 60 is Disabled.
        if (curState == Arena.State.Awarding)
        {
            state = NSArena.UIAwardButton.State.Enabled;
            if (rank < 1)
            {
                // 未上榜, 按钮禁用状态
                state = NSArena.UIAwardButton.State.Disabled;
            }
            else if (rank > info.RealAwardUpRank)
            {
                // Award must hold at least one tier; its last entry's UpRank is read as the lowest
                // rank still rewarded.
                var lastAward = info.Award[info.Award.Count - 1];
                if (rank <= lastAward.UpRank)
                {
                    // 仍有领取领奖机会, 根据是否领取
                    if (awardInfo != null && awardInfo.Awarded)
                    {
                        state = NSArena.UIAwardButton.State.Waiting;
                    }
                }
                else
                {
                    // 没有领取领奖机会, 直接置灰
                    state = NSArena.UIAwardButton.State.Disabled;
                }
            }
        }

        awardBtn.SetState(state);
    }

    private void Repos(int myPos)
    {
        var itemHeight = prefab.height;

        // start
        var clipRegion = scroll.panel.finalClipRegion;	// Visible content area
        // The top edge of the clip region minus half a row centres the first row at the top. For
        // example, y 0, w 400 and height 50 give rows at 175, 125, 75.
        var offsetY = (int)(clipRegion.y + clipRegion.w / 2f - itemHeight / 2);		// UIScrollView中心最上方高度偏移量
        for (int i = 0; i < itemList.Count; ++i)
        {
            itemList[i].transform.localPosition = Vector3.up * offsetY;
            offsetY -= itemHeight;
        }

        // scroll back
        float index = Mathf.Clamp(myPos - 3, 0, itemList.Count - 1);	// [0, count - 1]
        Vector3 move = new Vector3(0, index * prefab.height, 0);
        scroll.MoveRelative(move);
    }

    private int Combin(List<LadderRowInfo> l, List<LadderRowInfo> r, out List<LadderRowInfo> comb)
    {
        if (l == null || l.Count == 0)
        {
            // When one list is empty the other is used as is, possibly null, which
            // CreateItemsByList treats as empty.
            comb = r;
            return 0;
        }
        if (r == null || r.Count == 0)
        {
            comb = l;
            return 0;
        }
        // These sorts reorder the caller's lists in place.
        l.Sort((left, right) => left.Rank.CompareTo(right.Rank));
        r.Sort((left, right) => left.Rank.CompareTo(right.Rank));

        comb = new List<LadderRowInfo>(l);
        // For disjoint lists, l ranked 1–10 and r starting at 11 return 0 (no separator), while r
        // starting at 48 returns 10, putting a separator before the lower block.
        if (l[l.Count - 1].Rank < r[0].Rank)
        {
            comb.AddRange(r);
            return (l[l.Count - 1].Rank + 1) == r[0].Rank ? 0 : l.Count;
        }
        // For overlapping lists, only r entries ranked above l's last are appended; l 1–10 and r
        // 8–15 adds 11–15. If none rank higher, the result is l alone.
        var k = l[l.Count - 1].Rank;
        var splitIdx = r.FindIndex(info => info.Rank > k);
        if (splitIdx == -1)
        {
            return 0;
        }
        comb.AddRange(r.GetRange(splitIdx, r.Count - splitIdx));
        return 0;
    }

    private int CreateItemsByList(List<LadderRowInfo> list, List<UIFestivalItem> itemList, int splitIndex)
    {
        if (list == null || list.Count == 0) return 0;
        // The stripe flag starts from the existing row count's parity and flips per data row only,
        // so the separator does not shift the striping.
        bool uneven = itemList.Count % 2 == 1;

        int me = 0;
        for (int i = 0; i < list.Count; i++)
        {
            // The separator makes itemList one entry longer than list from here on.
            if (splitIndex > 0 && i == splitIndex)
            {
                itemList.Add(CreateItem(TranslateParam(null, uneven)));
            }
            itemList.Add(CreateItem(TranslateParam(list[i], uneven)));
            if (list[i].UserID == UserInfo.UserID)
            {
                // This is an index into list, not itemList; the last matching row wins.
                me = i;
            }
            uneven = !uneven;
        }
        return me;
    }

    // 转换
    private UIFestivalItem.Param TranslateParam(LadderRowInfo info, bool uneven)
    {
        UIFestivalItem.Param param = new UIFestivalItem.Param();
        if (info == null)
        {
            // A null info marks the separator row, leaving all other fields at their defaults.
            param.isSplit = true;
        }
        else
        {
            param.isSplit = false;
            param.userID = info.UserID;
            param.uneven = uneven;
            param.rank = info.Rank;
            param.name = info.AvatarName;
            param.count = info.Score;
        }
        return param;
    }

    // 创建单项
    private UIFestivalItem CreateItem(UIFestivalItem.Param param)
    {
        UIFestivalItem item = CommonFunctions.CreateGO(prefab);
        // Rows are parented to the scroll view so Repos positions them in its local space.
        CommonFunctions.ResetTransform(item.transform, scroll.transform);
        item.SetParam(param);
        item.gameObject.SetActive(true);

        return item;
    }

    void Update()
    {
        leftTime.OnUpdate();
    }
}
