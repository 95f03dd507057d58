/*
 * Runtime gift configuration. PackConfig maps channel names to PackChannel objects, and each
 * channel holds its fixed packs, its random packs and one PackNode per GameNode. Each node lists
 * Elem entries that point back at packs by id. Unknown channel names fall back to the default
 * channel, while missing packs or nodes give null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通道配置
/// </summary>
public class PackChannel
{
    public string channel;
    public PackItem[] pack;                                                         //所有礼包
    public PackRandom[] randomPacks;

    public Dictionary<GameNode, PackNode> nodes;                                    //礼包节点

    public PackNode GetPackNode(GameNode node)
    {
        PackNode result = null;
        // nodes must be set; a missing node gives null.
        if (nodes.TryGetValue(node, out result))
            return result;
        return null;
    }

    public PackItem GetPackItem(int packID)
    {
        PackItem result = null;
        // Linear search by id: the first match wins, and no match gives null.
        foreach (var item in pack)
        {
            if (item.id == packID)
            {
                result = item;
                break;
            }
        }
        return result;
    }

    public PackRandom GetRandomPack(int packID)
    {
        PackRandom result = null;
        foreach (var item in randomPacks)
        {
            if (item.id == packID)
            {
                result = item;
                break;
            }
        }
        return result;
    }
}

    /// <summary>
    /// 具体节点上的礼包
    /// </summary>
    public class PackNode
    {
        //节点类型
        public enum Type
        {
            Normal,
            Random
        }

        public class Elem
        {
            public Type type;
            public int packId;
            public int rate;
            /// <summary>
            /// The owning node; PackChecker goes through node.parent to reach the channel that
            /// resolves packId.
            /// </summary>
            public PackNode node;

            public Elem(Type t, int id,int rate, PackNode parent)
            {
                type = t;
                packId = id;
                node = parent;
                this.rate = rate;
            }
        }

        //归属通道
        public PackChannel parent;

        public GameNode node;
        public float rate;                                 //出现概率
        public string popupTimes;                      //弹窗时间段
        public List<Elem> packList;                          //礼包列表 只有一个的时候则表示固定礼包

        public PackNode(PackChannel p)
        {
            parent = p;
        }

        public Elem this[int index]
        {
            get { return packList[index]; }
        }

        /// <summary>
        /// Returns 0 when the node may show now; otherwise it returns the first failing reason: 1
        /// for no packs, 2 for a rate at or below zero, 3 for a lost roll, 4 for a closed hour.
        /// PrintLog uses the same codes. Random.Range(0, 100) gives 0 to 99, so with rate 30 the
        /// rolls 0 to 30 pass, which is 31 chances in 100.
        /// </summary>
        public int IsValidNode()
        {
            if (packList == null || packList.Count == 0)
                return 1;
            else if (rate <= 0)
                return 2;
            else if(Random.Range(0, 100) > rate)
                return 3;
            else
            {
                //判断时间
                var now = System.DateTime.Now;
                var hour = now.Hour;

                // popupTimes holds one character per hour and needs at least 24, since it is
                // indexed by the hour 0 to 23; '0' closes that hour. Example: if character 14 is
                // '0', calls between 14:00 and 14:59 return 4.
                if (popupTimes[hour] == '0')
                {
                    return 4;
                }
            }

            return 0;
        }

        /// <summary>
        /// Calls to this method are removed from builds where UNITY_EDITOR is not defined.
        /// </summary>
        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public void PrintLog(int errCode)
        {
            switch (errCode)
            {
                case 1:
                    Debugger.Log("该节点无礼包");
                    break;
                case 2:
                    Debugger.Log("该节点概率小于");
                    break;
                case 3:
                    Debugger.Log("随机概率 < 设定概率");
                    break;

                case 4:
                    Debugger.Log("该时段未开启");
                    break;
            }
        }
    }

    /// <summary>
    ///礼包通道配置表
    /// </summary>
    public class PackConfig
    {
        public Dictionary<string, PackChannel> channels;              //通道

        /// <summary>
        /// 默认通道
        /// </summary>
        public PackChannel DefaultChannel
        {
            get
            {
                if (channels == null || channels.Count == 0)
                    return null;

                // Throws KeyNotFoundException when channels is non-empty but lacks the default
                // key.
                return channels[PackTags.ChannelDefault];
            }
        }

        /// <summary>
        /// 获取渠道配置
        /// </summary>
        /// <param name="channel">渠道</param>
        /// <returns></returns>
        public PackChannel GetChannelConfig(string channel)
        {
            PackChannel result = null;
            // An unknown channel is logged and served by the default channel, which is null when
            // no channels exist.
            if (channels.TryGetValue(channel, out result))
            {
                return result;
            }

            Debugger.Log("channel is not exist : " + channel);
            return DefaultChannel;
        }

        /// <summary>
        /// 根据渠道及节点获取礼包
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        public PackNode GetPackNode(string channel, GameNode node)
        {
            PackChannel channelConfig = GetChannelConfig(channel);
            return channelConfig.GetPackNode(node);
        }
    }
