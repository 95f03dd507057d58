/// <summary>
/// 定义道具的具体使用操作  
/// 配合PropsModel\PropInfo.cs结构
/// 将道具的使用类型和相应的添加写在一起，而不是分散写在SimDriving中。
/// </summary>

namespace NSPropManager
{
    using dataCenter;
    using dataCenter.stage;
    using dataCenter.config;
    using dataCenter.player.inventory;
    using dataCenter.player.player_info;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Maps each prop type to the action it triggers on use. The constructor fills a
    /// type-to-handler table once, and IgniteProp turns a prop index into its PropInfo, then runs
    /// the handler registered for that info's PropType. Depending on the type, handlers read
    /// PropValue as an amount, a duration or a table id, and only some of them use count.
    /// </summary>
    internal class PropFunctions : IPropFunctions
    {
        /// <summary>
        /// Holds one handler per prop type, each called with the prop's PropInfo and the count
        /// passed to IgniteProp; a type absent from this table does nothing when ignited.
        /// </summary>
        private Dictionary<Prop.Type, Action<PropInfo, int>> functions;
        /// <summary>
        /// Maps a prop index to its PropInfo. It is the same dictionary instance handed to the
        /// constructor, so later changes made by the caller are seen here.
        /// </summary>
        private Dictionary<int, PropInfo> dictPropInfo;


        /// <summary>
        /// infos must contain every index later passed to IgniteProp; the handler table itself does
        /// not depend on it.
        /// </summary>
        internal PropFunctions(Dictionary<int, PropInfo> infos)
        {
            // Built with a collection initializer, which calls Add for each entry, so listing the
            // same Prop.Type twice would throw ArgumentException when the object is constructed.
            functions = new Dictionary<Prop.Type, Action<PropInfo, int>>
            {
                {
                    Prop.Type.Gold,
                    delegate (PropInfo propInfo, int count)
                    {
                        // Gold ignores count: one ignition adds PropValue coins, converted to int,
                        // plus a fixed 10 award score.
                        SceneManager.Instance.AddGoldCoinWithEvent((int)propInfo.PropValue);
                        SceneManager.Instance.AddScore(10, ScoreSource.Award);
                    }
                },
                {
                    Prop.Type.Score,
                    delegate (PropInfo propInfo, int count)
                    {
                        // Score scales with count: count 3 with PropValue 50 adds 150 prop score.
                        SceneManager.Instance.AddScore(count * (int)(propInfo.PropValue), ScoreSource.Prop);
                    }
                },
                {
                    Prop.Type.Magnet,
                    delegate (PropInfo propInfo, int count)
                    {
                        // PropValue is passed without conversion here, unlike the int-cast amounts
                        // used by Gold and Score.
                        SimDriving.Instance.StartMagnetHolding(propInfo.PropValue);
                    }
                },
                {
                    Prop.Type.FlyTime,
                    delegate (PropInfo propInfo, int count)
                    {
                        // The two flags are fixed for every prop-triggered flight; only PropValue
                        // varies, passed unconverted.
                        SimDriving.Instance.StartFlyTime(propInfo.PropValue, true, false);
                    }
                },
                {
                    Prop.Type.Energy,
                    delegate (PropInfo propInfo, int count)
                    {
                        SceneManager.Instance.AddEnergy((int)propInfo.PropValue);
                    }
                },
                {
                    Prop.Type.HP_Percent,
                    delegate (PropInfo propInfo, int count)
                    {
                        var dic = SkillManager.Instance.dictSkillSynthesis;
                        // The heal percent is PropValue plus the synthesis bonus stored under
                        // NumStart, summed before the int conversion: PropValue 20 with a bonus of
                        // 5 heals 25 percent.
                        RoleManager.Instance.GetActiveAvatar().AddHPPercent((int)(propInfo.PropValue + dic[SkillInfo.Type.NumStart]));
                    }
                },
                {
                    Prop.Type.HP_Quality,
                    delegate (PropInfo propInfo, int count)
                    {
                        var dic = SkillManager.Instance.dictSkillSynthesis;
                        // Follows the HP_Percent pattern but adds a flat HP amount, with the bonus
                        // read from AddHPQuality_Num.
                        RoleManager.Instance.GetActiveAvatar().AddHPDirectly((int)(propInfo.PropValue + dic[SkillInfo.Type.AddHPQuality_Num]));
                    }
                }, 
                {
                    Prop.Type.IgniteSkill,
                    delegate (PropInfo propInfo, int count)
                    {
                        // Energy is emptied first, then the default skill is ignited; the handler
                        // does not check the energy level before doing either.
                        SceneManager.Instance.ClearEnergy();
                        SimDriving.Instance.IgniteDefaultSkill(true, false);
                    }
                },
                {
                    Prop.Type.Spurt,
                    delegate (PropInfo propInfo, int count)
                    {
                        SimDriving.Instance.startSpurt(propInfo.PropValue, true);
                    }
                },
                {   
                    Prop.Type.GoldTwoTimes,
                    delegate (PropInfo propInfo, int count)
                    {
                        // GoldTwoTimes passes PropValue unconverted, while GoldTimes_OneRun below
                        // converts it to int.
                        SceneManager.Instance.StartDoubleGoldProp(propInfo.PropValue);
                    }
                },
                {   
                    Prop.Type.GoldTimes_OneRun,
                    delegate (PropInfo propInfo, int count)
                    {
                        SceneManager.Instance.StartGoldTimes_Full((int)propInfo.PropValue);
                    }
                }, //OneRun
                {
                    Prop.Type.OneshotShield,
                    delegate (PropInfo propInfo, int count)
                    {
                        SimDriving.Instance.IgniteOneshotShield();
                    }
                },
                {
                    Prop.Type.AddAttack_OneRun,
                    delegate (PropInfo propInfo, int count)
                    {
                        // The attack, defense and full-HP entries each apply PropValue as an int
                        // to the current stage and ignore count.
                        SceneManager.Instance.AddAttackForCurrentStage((int)propInfo.PropValue);                    
                    }
                },
                {
                    Prop.Type.AddDefense_OneRun,
                    delegate (PropInfo propInfo, int count)
                    {                        
                        SceneManager.Instance.AddDefenseForCurrentStage((int)propInfo.PropValue);                    
                    }
                },
                {
                    Prop.Type.AddFulllHP_OneRun,
                    delegate (PropInfo propInfo, int count)
                    {                            
                        SceneManager.Instance.AddFullHPForCurrentStage((int)propInfo.PropValue);
                    }
                },
                {
                    Prop.Type.AddScorePercent_OneRun,
                    delegate (PropInfo propInfo, int count)
                    {
                        SceneManager.Instance.AddScorePropBuff((int)propInfo.PropValue);
                    }
                },                   
                {
                    Prop.Type.Random,
                    delegate (PropInfo propInfo, int count)
                    {
                        // PropValue selects the random table; one item is drawn per ignition
                        // regardless of count, then dispatched.
                        BaseItem item = RandomItemMgr.Instance.getRandomItem((int)propInfo.PropValue);
                        CommonFunctions.DispatchAward(item);
                    }
                },
                {
                    Prop.Type.BigBomb,
                    delegate (PropInfo propInfo, int count)
                    {
                        SimDriving.Instance.IgniteBigBomb(propInfo.PropValue);
                    }
                },
                {
                    Prop.Type.ExtraScoreTimes,
                    delegate (PropInfo propInfo, int count)
                    {
                        // Ignores PropValue and count; each ignition calls OnUpgrade exactly once.
                        ExtraScore.Instance.OnUpgrade();
                    }
                },
                {
                    Prop.Type.DropItemRandom,
                    delegate (PropInfo propInfo, int count)
                    {
                        // Identical to Random: the same draw and dispatch, with count ignored.
                        BaseItem item = RandomItemMgr.Instance.getRandomItem((int)propInfo.PropValue);
                        CommonFunctions.DispatchAward(item);
                    }
                },
                {
                    Prop.Type.Trade_Jewel,
                    delegate(PropInfo propInfo, int count)
                    {
                        // Trade types multiply: count 2 with PropValue 100 adds 200 jewels.
                        JewelMgr.Instance.AddJewel(count * (int)propInfo.PropValue);
                    }
                },  
                {
                    Prop.Type.Trade_Gold,
                    delegate(PropInfo propInfo, int count)
                    {
                        // Uses the same product for coins, so count 4 with PropValue 25 adds 100.
                        GoldMgr.Instance.AddCoins(count * (int)propInfo.PropValue);
                    }
                }, 
                { 
                    Prop.Type.Trade_Pow,
                    delegate(PropInfo propInfo, int count)
                    {
                        // Uses the same count times PropValue product, applied to pow.
                        PowMgr.Instance.addPow(count * (int)propInfo.PropValue);
                    }
                },
                {
                    Prop.Type.MultiThrough,
                    delegate (PropInfo propInfo, int count)
                    {
                        SceneManager.Instance.StartPropMultiThroughAttack(propInfo.PropValue);
                    }
                },
                {
                    Prop.Type.CollectItem_Gliding,
                    delegate (PropInfo propInfo, int count)
                    {
                        // Both collect types route through OnCollectFetched, so they behave
                        // identically here.
                        OnCollectFetched(propInfo);
                    }
                },
                {
                    Prop.Type.CollectItem_Flying,
                    delegate (PropInfo propInfo, int count)
                    {
                        OnCollectFetched(propInfo);
                    }
                },
                {
                    Prop.Type.Pow_Full,
                    delegate (PropInfo propInfo, int count)
                    {
                        // Fills pow completely, whatever PropValue and count are.
                        PowMgr.Instance.setPowFull();
                    }
                },
                {  
                    Prop.Type.DoubleGold_Forever,
                    delegate (PropInfo propInfo, int count)
                    {
                        // 增强持续属性里决定的 双倍金币标识位
                        PersisitentAttribute.Instance.SetPersistentAttr(PersistentFlags.PersistentDoubleGolds);
                    }
                },
                {
                    Prop.Type.Revive,
                    delegate (PropInfo propInfo, int count)
                    {
                        // Revives through SimDriving without using PropValue or count.
                        SimDriving.Instance.Revive(true);
                    }
                },
                {
                    Prop.Type.EndlessPow,
                    delegate (PropInfo propInfo, int count)
                    {
                        
                    }
                },
                {   
                    Prop.Type.BigSize,
                    delegate (PropInfo propInfo, int count)
                    {
                        SimDriving.Instance.StartBigSize(propInfo.PropValue);
                    }
                },  
                {
                    Prop.Type.DoubleScoreProp,
                    delegate (PropInfo propInfo, int count)
                    {
                        SceneManager.Instance.StartDoubleScoreProp(propInfo.PropValue);
                    }
                }, 
                {
                    Prop.Type.SummonAttackObject,
                    delegate (PropInfo propInfo, int count)
                    {
                        SimDriving.Instance.OnPropSummonAttackObject();
                    }
                },     
                {          
                    Prop.Type.LockEnergy,
                    delegate (PropInfo propInfo, int count)
                    {
                        SceneManager.Instance.StartLockEnergy(propInfo.PropValue);
                    }
                },
                {
                    Prop.Type.Gift,
                    delegate(PropInfo propInfo, int count)
                    {
                        // PropValue is the id of the item list to award.
                        ItemArray items = ItemListMgr.Instance.GetItemArray((int)propInfo.PropValue);
                        // A missing list does not stop the handler: a null array is passed on to
                        // DispatchAward.
                        BaseItem[] baseitems = items != null ? items.itemArr : null;
                        List<BaseItem> dispatchedItems = CommonFunctions.DispatchAward(baseitems);
                        // The award dialog opens only when DispatchAward returned a list; a null
                        // result shows nothing.
                        if (dispatchedItems != null)
                        {
                            // The tuple's Action is null, so no callback is supplied from here for
                            // the dialog.
                            UIDlgMount.ShowDlg(UIDlgId.AwardInfoListDlg, Params.Factory.Create(new Tuple<List<BaseItem>, Action>(dispatchedItems, null)));
                        }
                    }
                },
                {
                    Prop.Type.OverFlowWithAvatar,
                    delegate(PropInfo propInfo, int count)
                    {
                        // Ignores propInfo and count and always awards from the OverBalance gift
                        // group.
                        ConfigGift.GiftGroupType gifttype = ConfigGift.GiftGroupType.OverBalance;
                        // Resolves in a chain: the group gives a gift index, the index gives the
                        // gift item, and that item's purchaseIndex gives the purchase data whose
                        // items are dispatched.
                        int index = specialsGiftMgr.Instance.GetGiftByGroup(gifttype);
                        ConfigGift.Item giftitem = specialsGiftMgr.Instance.GetItem(index);
                        PurchaseData data = ShopPurchaseMgr.Instance.getPurchData(giftitem.purchaseIndex);
                        var dispatchItem = CommonFunctions.DispatchAward(data.item);
                        // The purchase is recorded after dispatch, passing the dispatched list,
                        // with binitroom set to true.
                        specialsGiftMgr.Instance.OnPurchaseGift(index, binitroom: true, itemList: dispatchItem, bonusSource: Umeng.GA.BonusSource.商城);
                    }
                },
                {
                    Prop.Type.SpecialCollectItem,
                    delegate(PropInfo propInfo, int count)
                    {
                        // Both the statistic and the collect rank receive PropIndex, not
                        // PropValue, together with count.
                        StatisticTrigger.Instance.Trigger(StatisticType.SpecialCollectItem, propInfo.PropIndex, count);
                        // 收集墙中排行榜统计信息【抓晶粒挑战赛】
                        Singleton<CollectRank>.instance.OnSpecialCollectItem(propInfo.PropIndex, count);
                    }
                },
                {
                    Prop.Type.BossDropGlod,
                    delegate(PropInfo propInfo, int count)
                    {
                        // Boss drops scale by count: count 3 with PropValue 10 adds 30 coins,
                        // through AddGoldCoin rather than the AddGoldCoinWithEvent call used by
                        // Gold.
                        SceneManager.Instance.AddGoldCoin(count * (int)propInfo.PropValue); // 金币
                    }
                },
                {
                    Prop.Type.BossDropJewel,
                    delegate(PropInfo propInfo, int count)
                    {
                        JewelMgr.Instance.AddJewel(count * (int)propInfo.PropValue); // 钻石
                    }
                },
                {
                    Prop.Type.CollectRoleCard,
                    delegate (PropInfo propInfo, int count)
                    {
                        // The role card id is PropIndex, and the amount added is count times
                        // PropValue.
                        RoleCollectSystem.Instance.OnCollectItem(propInfo.PropIndex, count * (int)propInfo.PropValue);
                    }
                },
                {
                    Prop.Type.RaffleTickets,
                    delegate(PropInfo propInfo, int count)
                    {
                        // Adds count tickets; PropValue is not used.
                        RaffleTicketMgr.Instance.AddTicket(count); // 门票[抽奖券]
                    }
                },
                {
                    Prop.Type.Integral,
                    delegate(PropInfo propInfo, int count)
                    {
                        // Adds count points; PropValue is not used.
                        IntegralMgr.Instance.AddIntegral(count); // 积分
                    }
                },
                {
                    Prop.Type.AttackProp,
                    delegate(PropInfo propInfo,int count)
                    {
                        // 攻击样式 已经在另一地方处理
                    }
                },

            }; // functions end
            // Stored after the table is built; no handler reads it, only IgniteProp does.
            this.dictPropInfo = infos;
        }


        /// <summary>
        /// Explicit interface implementation, so it can be called only through an IPropFunctions
        /// reference.
        /// </summary>
        void IPropFunctions.IgniteProp(int propIndex, int count)
        {
            // Indexing throws KeyNotFoundException when propIndex is not in the dictionary passed
            // to the constructor.
            var propInfo = dictPropInfo[propIndex];
            // A type without a table entry is skipped silently; types mapped to an empty handler,
            // such as EndlessPow, also do nothing.
            if (functions.ContainsKey(propInfo.PropType))
            {
                // count is passed through unchanged; whether it matters depends on the handler.
                functions[propInfo.PropType](propInfo, count);
            }
        }

        /// <summary>
        /// Shared by the Gliding and Flying collect types; the whole PropInfo is forwarded to
        /// CollectManager.
        /// </summary>
        private static void OnCollectFetched(PropInfo propInfo)
        {
            CollectManager.Instance.OnCollectItemFetched(propInfo);
        }
    }
}
