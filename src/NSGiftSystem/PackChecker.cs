/*
 * Decides whether a gift pack may still be offered. Two visitors answer per pack kind: OwnChecker
 * asks whether the player already owns an item in a fixed pack, and RepeatChecker asks GiftSystem
 * whether the pack was already recorded. PackChecker combines the two into result codes for a node
 * element, a fixed pack or a random pack.
 */
namespace NSGiftSystem
{

    public class OwnChecker : IPackChacker
    {
        public bool Visit(PackItem pack)
        {
            bool result = false;
            // Returns true as soon as one item is owned; an empty item array gives false.
            for (int i = 0; i < pack.items.Length; i++)
            {
                var item = pack.items[i];
                if (HasOwn(item))
                {
                    Debugger.Log("has own item : " + item.ToString());
                    result = true;
                    break;
                }
            }
            return result;
        }

        public bool Visit(PackRandom pack)
        {
            // Random packs never count as owned here; CheckRandom checks their real packs one by
            // one instead.
            return false;
        }

        private bool HasOwn(BaseItem item)
        {
            // Only two cases are checked. A role-data item is owned when the avatar lookup for its
            // id returns a non-zero uid, and a prop is owned only when it is the permanent
            // double-gold type and that persistent flag is set. Every other item counts as not
            // owned.
            if (ItemTypeTools.isRoleData(item.type))
            {
                return RoleManager.Instance.GetAvatarUidByIndex(item.id) != 0;
            }
            else if (ItemTypeTools.isProp(item.type))
            {
                var info = PropManager.Instance.GetPropInfo(item.id);
                if (info.PropType == Prop.Type.DoubleGold_Forever)
                {
                    return PersisitentAttribute.Instance.HasPersistentAttr(PersistentFlags.PersistentDoubleGolds);
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 重复性判定
    /// </summary>
    public class RepeatChecker : IPackChacker
    {
        public bool Visit(PackItem pack)
        {
            return GiftSystem.Instance.HasRecord(pack);
        }

        public bool Visit(PackRandom pack)
        {
            return GiftSystem.Instance.HasRecord(pack);
        }
    }

    /// <summary>
    /// 礼物检测工具
    /// </summary>
    public class PackChecker
    {
        RepeatChecker mRepeatChecker = new RepeatChecker();
        OwnChecker mOwnChecker = new OwnChecker();

        public int CheckPack(PackNode.Elem pack)
        {
            if (pack.type == PackNode.Type.Normal)
                return CheckNormal(pack.node.parent.GetPackItem(pack.packId));
            return CheckRandom(pack.node.parent.GetRandomPack(pack.packId));
        }

        public int CheckNormal(PackItem packItem)
        {
            // Ownership is checked first, so a pack that is both owned and recorded returns 1.
            if (packItem.Visit(mOwnChecker))
            {
                return 1;
            }
            if (packItem.Visit(mRepeatChecker))
            {
                return 2;
            }
            return 0;
        }

        public int CheckRandom(PackRandom packItem)
        {
            // Starts at 1 and drops to 0 at the first real pack that is neither recorded nor
            // owned. Example: three real packs with two recorded and one fresh give 0; all three
            // recorded give 1; no real packs give 1.
            int result = 1;

            for (int i = 0; i < packItem.mRealPacks.Count; i++)
            {
                Int_Int pack = packItem.mRealPacks[i];
                PackItem realPack = packItem.GetRealPack(pack.i1);

                if (!realPack.Visit(mRepeatChecker) && !realPack.Visit(mOwnChecker))
                {
                    result = 0;
                    break;
                }
            }
            return result;

        }

        public bool CheckRecord(IPackItem pack)
        {
            return pack.Visit(mRepeatChecker);
        }

        public bool CheckOwn(IPackItem pack)
        {
            return pack.Visit(mOwnChecker);
        }
    }
}
