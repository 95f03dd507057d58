/*
 * Keeps a count of how many times each purchase index was bought, saved in player data as one
 * string under a fixed key. Init must run before Record, GetCount or CheckRecord, because it
 * builds the dictionary from the saved string, or an empty one when parsing yields null. Every
 * change is written back at once.
 */
using System;
using System.Collections.Generic;

namespace NSStoreSaleSystem
{
    class BuyTimesRecord
    {
        static readonly string Key_Record = "Key_BuyTimesRecord";

        private Dictionary<int, int> _record;

        public void Init()
        {
            
            _record = SerializeTool.ParseToDict_i_i(PlayerData.GetString(Key_Record, string.Empty),
                ",", ";");
            if (_record == null)
            {
                _record = new Dictionary<int, int>();
            }
        }

        /// <summary>
        /// Counts of zero or less are rejected. Otherwise the count is added to the stored total,
        /// so a stored 2 plus a count of 1 becomes 3, and the result is saved.
        /// </summary>
        public void Record(int purchaseIndex, int count = 1)
        {
            if (count <= 0)
            {
                Debugger.LogError("error count : " + count);
                return;
            }
            int current = GetCount(purchaseIndex);
            _record[purchaseIndex] = count + current;
            Save();
        }

        public int GetCount(int purchaseIndex)
        {
            int total = 0;
            return _record.TryGetValue(purchaseIndex, out total) ? total : 0;
        }

        /// <summary>
        /// Drops every entry whose index is not in validList, and clears all entries when the list
        /// is null or empty. It saves only when something was actually removed.
        /// </summary>
        public void CheckRecord(List<int> validList)
        {
            if(validList == null || validList.Count == 0)
            {
                if(_record.Count != 0)
                {
                    _record.Clear();
                    Save();
                }
            }
            else
            {
                // Keys are collected first because removing from a dictionary while enumerating it
                // throws.
                List<int> removeList = new List<int>();
                foreach(var item in _record)
                {
                    if(!validList.Contains(item.Key))
                    {
                        removeList.Add(item.Key);
                    }
                }

                if(removeList.Count > 0)
                {
                    for (int i = 0; i < removeList.Count; ++i)
                    {
                        _record.Remove(removeList[i]);
                    }
                    Save();
                }
            }
        }

        private void Save()
        {
            PlayerData.SetString(Key_Record, SerializeTool.DictToString(_record, ",", ";"));
        }
    }
}
