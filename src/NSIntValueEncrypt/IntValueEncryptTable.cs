/*
 * Keeps integer values keyed by uid, each wrapped in an IntEncryptItem, and writes the whole table
 * to player data as one string whenever it changes. RequireUid hands out ids from a counter stored
 * in player data. SetRealValue creates or updates an entry and saves; Remove saves only when an
 * entry was actually removed. LoadPlayerData rebuilds entries from the saved string and has to run
 * before values are read, because GetRealValue reports Int32.MinValue for any uid not in the
 * table. The one Random instance is passed both when items are created and when they are parsed.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NSIntValueEncrypt
{
    class IntValueEncryptTable
    {
        static readonly string Key_UniqId = "Key_IntEncrypt_Uid";
        static readonly string Key_EncryptCode = "Key_EncryptCode";  // uint:IntEncryptItem string

        Dictionary<uint, IntEncryptItem> table = new Dictionary<uint, IntEncryptItem>();

        // 使用固定随机种子, 创建相同的随机数序列。而一个随机数序列用来处理一对数据
        Random rand = new Random(0xFFFFF);               
        StringBuilder str = new StringBuilder(1024);

        public IntValueEncryptTable()
        {

        }

        public uint RequireUid()
        {
            // The counter defaults to 1, so the first uid handed out is 1 and the stored counter
            // becomes 2; each call advances it by one.
            uint iUId = PlayerData.GetUint(Key_UniqId, 1);
            PlayerData.SetUint(Key_UniqId, iUId + 1);
            return iUId;
        }

        public Int32 GetRealValue(uint uid)
        {
            IntEncryptItem item=null;
            if (table.TryGetValue(uid, out item))
            {
                return item.RealValue;
            }

            // Int32.MinValue marks an unknown uid, so a stored Int32.MinValue looks the same as a
            // missing entry.
            return Int32.MinValue;
        }

        public void SetRealValue(uint uid, Int32 realValue)
        {
            // Writing the value already held returns without saving. Because unknown uids read as
            // Int32.MinValue, setting Int32.MinValue on a new uid also returns here and creates no
            // entry.
            if (GetRealValue(uid) == realValue)
            {
                return;
            }

            if (table.ContainsKey(uid) == false)
            {
                table[uid] = IntEncryptItem.Create(rand, realValue);
            }
            else
            {
                table[uid].RealValue = realValue;
            }
            Save();
        }

        public void Remove(uint uid)
        {
            if (table.Remove(uid))
            {
                Save();
            }
        }

        public void LoadPlayerData()
        {
            var combination = PlayerData.GetString(Key_EncryptCode, string.Empty);
            if (string.IsNullOrEmpty(combination))
            {
                return;
            }
            // Entries are split on stringSplitSymble3 and each pair on stringSplitSymble2, the
            // same separators Save writes; a pair without exactly two parts is skipped. uint.Parse
            // throws on a key that is not a number.
            var strArr = combination.Split(Const.stringSplitSymble3, StringSplitOptions.RemoveEmptyEntries);
            foreach (var elem in strArr)
            {
                var split = elem.Split(Const.stringSplitSymble2, StringSplitOptions.RemoveEmptyEntries);
                if (split == null || split.Length != 2)
                {
                    continue;
                }
                uint dictKey = uint.Parse(split[0]);
                IntEncryptItem item = IntEncryptItem.Parse(rand,split[1]);
                // Entries whose parsed item equals IntEncryptItem.Null are not added to the table.
                if (item == IntEncryptItem.Null)
                {
                    continue;
                }
                // If a uid appears twice in the saved string, the later entry replaces the earlier
                // one.
                table[dictKey] = item;
            }
        }

        /// <summary>
        /// Rewrites the full table on every save as uid, separator, item text and a trailing
        /// separator per entry; the empty piece after the last separator is dropped by
        /// RemoveEmptyEntries when loading.
        /// </summary>
        private void Save()
        {
            str.Length = 0;
            foreach (var kv in table)
            {
                str.Append(kv.Key);
                str.Append(Const.stringSplitSymble2[0]);
                str.Append(kv.Value.ToString());
                str.Append(Const.stringSplitSymble3[0]);
            }
            PlayerData.SetString(Key_EncryptCode, str.ToString());
        }
    }
}
