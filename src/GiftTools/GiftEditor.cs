/*
 * Builds and holds the gift configuration as nested Hashtables ready for JSON.
 * CreateEmptyHashTable makes a fresh tree with a single Default channel, holding one default gift
 * per GiftType and one default node per GameNode. Load instead replaces the whole tree with a
 * decoded server file. Tags holds the key strings used inside those tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace GiftTools
{
    public static class Tags
    {
        public static class Gift
        {
            public static readonly string type = "type";
            public static readonly string name = "name";
            public static readonly string btnType = "btnType";
        }

        public static class Node
        {
            public static readonly string valid = "valid";
            public static readonly string rate = "rate";
            public static readonly string gift = "gift";
        }

        public static class Channel
        {
            public static readonly string Default = "Default";
        }
    }

    public class GiftEditor
    {
        static GiftEditor s_instance;

        public static GiftEditor Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new GiftEditor();
                return s_instance;
            }
        }

        public string CurrentVersion; //当前选择的版本

        public void CreateEmptyHashTable()
        {
            // Resulting shape: {giftConfig: {Default: {gift: {GiftType: gift}, node: {GameNode:
            // node}}}}. Below each channel the keys are enum values, not strings.
            json = new Hashtable();

            var giftConfig = new Hashtable();
            json[tag_root] = giftConfig;

            giftConfig[Tags.Channel.Default] = CreateDefaultChannel();
        }

        public Hashtable GetGifts(string channel)
        {
            // json must be set and the channel must exist under giftConfig. A missing channel
            // makes cn null, and the next lookup throws.
            var cfg = (Hashtable)json[tag_root];
            var cn = (Hashtable)cfg[channel];
            return (Hashtable)cn[tag_gift];
        }

        object CreateDefaultChannel()
        {
            var result = new Hashtable();
            result[tag_gift] = CreateGifts();
            result[tag_node] = CreateNodes();
            return result;
        }

        /// <summary>
        /// 创建一个默认的gifts
        /// </summary>
        /// <returns></returns>
        object CreateGifts()
        {
            var gifts = new Hashtable();

            // Enum.GetValues yields every declared GiftType, so adding an enum member adds a gift
            // here.
            foreach (GiftType type in Enum.GetValues(typeof(GiftType)))
            {
                //每一种类型对应一个gift
                gifts[type] = CreateDefaultGift(type);
            }

            return gifts;
        }

        object CreateNodes()
        {
            var nodes = new Hashtable();

            foreach (GameNode node in Enum.GetValues(typeof(GameNode)))
            {
                //每一种类型对应一个gift
                nodes[node] = CreateDefaultNode(node);
            }

            return nodes;
        }

        object CreateDefaultGift(GiftType type)
        {
            var gift = new Hashtable();
            // Every GiftType value needs an entry in giftName, or this indexer throws
            // KeyNotFoundException.
            gift[Tags.Gift.name] = giftName[type];

            gift[Tags.Gift.btnType] = false;

            return gift;
        }

        object CreateDefaultNode(GameNode node)
        {
            var n = new Hashtable();
            n[Tags.Node.valid] = false;
            // New nodes start disabled, with rate 100 and no gift assigned.
            n[Tags.Node.rate] = 100;
            n[Tags.Node.gift] = null;
            return n;
        }

        static readonly string tag_root = "giftConfig";
        static readonly string tag_channel = "channel";

        static readonly string tag_gift = "gift";
        static readonly string tag_node = "node";

        static readonly Dictionary<GiftType, string> giftName = new Dictionary<GiftType, string>()
        {
            {GiftType.NewPlayer,"新手礼包"},
            {GiftType.SaleJewel1,"彩莲1"},
            {GiftType.SaleJewel2,"彩莲2"},
            {GiftType.SaleJewel3,"彩莲3"},

        };


        /// <summary>
        /// Root config table. Null until CreateEmptyHashTable or Load runs.
        /// </summary>
        public Hashtable json { get; protected set; }

        /// <summary>
        /// Takes a config downloaded from the file server (giftConfig.json) as the table shown.
        /// </summary>
        public void Load(string text)
        {
            // Text that is not a JSON object leaves json null because of the as cast.
            json = MiniJSON.jsonDecode(text) as Hashtable;
        }
    }

}
