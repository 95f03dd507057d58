/*
 * Describes one shop button built from a row of string columns. Parse reads, in order, the shop
 * type, subtype, purchase ID, icon, blink type, blink time and background sprite. A bad shop type
 * or purchase ID makes it return null and log every column. A bad subtype, a negative blink type
 * or a negative blink time is corrected, and the item is still built. The private constructor
 * leaves Parse as the only way to create an item.
 */
using System;
using System.Collections.Generic;

using FishEye;
/// <summary>
/// 商店的按钮信息
/// </summary>
[Serializable]
public class ShopItem
{
    /// <summary>
    /// 子商店类型
    /// </summary>
    [Flags]
    public enum SubType
    {
        None = 0,
        /// <summary>
        /// 推荐
        /// </summary>
        Recommend = 1 << 0,
        /// <summary>
        /// 资源
        /// </summary>
        SingleUse = 1 << 1,
        /// <summary>
        /// 任务
        /// </summary>
        Store = 1 << 2,
        /// <summary>
        /// 微信
        /// </summary>
        Wechat = 1 << 3,
        /// <summary>
        /// Size is not a flag: Parse uses it as the exclusive upper bound for the subtype. All sets
        /// the low eight bits.
        /// </summary>
        Size = 9,
        All = 255
    }

    /// <summary>
    /// 闪烁类型
    /// </summary>
    public enum BlinkType
    {
        None = 0,
        Normal = 1,
        /// <summary>
        /// 区间变色
        /// </summary>
        Boss = 2
    }

    /// <summary>
    /// 商品类型
    /// </summary>
    public ShopType shop;
    /// <summary>
    /// 商店子类型
    /// </summary>
    public SubType subType;
    /// <summary>
    /// 对应的id
    /// </summary>
    public int purchaseId;
    /// <summary>
    /// 商店图标
    /// </summary>
    public string btnIcon;
    /// <summary>
    /// 闪烁类型
    /// 0.没有闪烁
    /// 1.有闪烁
    /// </summary>
    public BlinkType blinkType;
    /// <summary>
    /// 闪烁区间
    /// </summary>
    public float BlinkTime;
    /// <summary>
    /// 背景图
    /// </summary>
    public string backSprite;

    private ShopItem()
    {

    }

    public static ShopItem Parse(List<string> list)
    {
        int i = 0;
        bool error = true;
        ShopItem shopItem = null;

        int type = int.Parse(list[i++]);
        ShopType shop = (ShopType)type;
        // Only shop types 1 through 5 are accepted; anything else leaves shopItem null.
        if ((int)shop <= 0 || (int)shop >= 6)
        {
            Debugger.LogError("type error ");
        }
        else
        {
            int subType = int.Parse(list[i++]);
            SubType subShopType = (SubType)subType;
            // An out-of-range subtype, such as 0 or 12, is logged with the whole row and replaced
            // by Recommend instead of rejecting the row.
            if (subShopType <= SubType.None || subShopType >= SubType.Size)
            {
                Debugger.LogError("子类型错误！！！" + SerializeTool.ListToString(list));
                subShopType = SubType.Recommend;
            }

            int purchaseID = int.Parse(list[i++]);
            // A purchase ID of zero or less rejects the row, and the remaining columns are not
            // read.
            if (purchaseID <= 0)
            {
                Debugger.LogError("id error");
            }
            else
            {
                //Icon
                string icon = list[i++];
                // An empty or placeholder icon is stored as an empty string.
                if (string.IsNullOrEmpty(icon) || icon.Equals(Const.NoneTableItem))
                {
                    icon = string.Empty;
                }

                int shineType = int.Parse(list[i++]);
                // A negative blink type is clamped to 0 (None); values above 2 are cast unchanged.
                if (shineType < 0)
                {
                    shineType = 0;
                }

                float timeSection = float.Parse(list[i++]);
                if (timeSection < 0)
                {
                    timeSection = 0;
                }

                string back = list[i++];
                if (back.Equals(Const.NoneTableItem))
                {
                    // Unlike the icon, a placeholder background becomes null, not empty.
                    back = null;
                }

                shopItem = new ShopItem();
                shopItem.shop = shop;
                shopItem.purchaseId = purchaseID;
                shopItem.subType = subShopType;
                shopItem.btnIcon = icon;
                shopItem.blinkType = (BlinkType)shineType;
                shopItem.BlinkTime = timeSection;
                shopItem.backSprite = back;
                // error is cleared only after the item is fully built.
                error = false;
            }
        }

        // On rejection each column is logged on its own line, and the caller receives null.
        if (error)
        {
            foreach (string s in list)
            {
                Debugger.LogError(s);
            } 
        }
        return shopItem;
    }
}
