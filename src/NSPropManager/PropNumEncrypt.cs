/*
 * Keeps positive int values per index, with the values held in IntEncrptSystem and only the
 * index-to-uid map held here. The map is saved to PlayerData under the constructor key, and
 * ReadAndParse restores it. Writes go through the indexer or AddValue. They take a uid on the
 * first write to an index and release it when the value reaches 0 or below. Each time a uid is
 * taken or released, the map is saved again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace NSPropManager
{
	/** 对 int 类型的数据加密存储 */
	internal class PropNumEncrypt : IPropNumEncrypt
	{
		private string Key_PlayerData;
		Dictionary<int, uint> id_encryptUid = new Dictionary<int, uint>();
		internal PropNumEncrypt(string key)
		{
			Key_PlayerData = key;	
		}
		static StringBuilder strBuffer = new StringBuilder(1024);
		public int this[int index]
		{
			get 
			{
				uint uid;
				if (id_encryptUid.TryGetValue(index, out uid))
					return IntEncrptSystem.Instance.GetRealValue(uid);
				// An index with no uid reads as 0, the same as a removed entry.
				return 0;
			}
			set
			{
				// Writing 0 or less releases the uid instead of storing the value.
				if (value <= 0)
					RemoveItem(index);
				else
					IntEncrptSystem.Instance.SetRealValue(CheckAndRequireUid(index), value);
			}
		}
		private void RemoveItem(int index)
		{
			uint uid;
			if (id_encryptUid.TryGetValue(index, out uid))
			{
				id_encryptUid.Remove(index);
				IntEncrptSystem.Instance.Remove(uid);
				SaveToPlayerData();
			}
		}
		void CheckAndRemoveInvalid(int index)
		{
			if (this[index] <= 0)
				RemoveItem(index);
		}
		uint CheckAndRequireUid(int index)
		{
			uint retUid;
			if (!id_encryptUid.TryGetValue(index, out retUid))
			{
				retUid = IntEncrptSystem.Instance.RequireUid();
				id_encryptUid[index] = retUid;
				SaveToPlayerData();
			}
			return retUid;
		}
		public void AddValue(int index, int addValue)
		{
			uint uid = CheckAndRequireUid(index);
			IntEncrptSystem.Instance.AddRealValue(uid, addValue);
			// If the resulting value is 0 or below, the entry and its uid are removed.
			CheckAndRemoveInvalid(index);
		}
		public override string ToString()
		{
			// The buffer is static and shared by every instance, so it is cleared before each
			// build.
			strBuffer.Length = 0;
			foreach (var kvp in id_encryptUid)
			{
				strBuffer.Append(kvp.Key); strBuffer.Append(Const.stringSplitSymble1[0]);
				strBuffer.Append(kvp.Value); strBuffer.Append(Const.stringSplitSymble2[0]);
			}
			return strBuffer.ToString();
		}
		void SaveToPlayerData()
		{
			PlayerData.SetString(Key_PlayerData, ToString());
		}
		void AppendParsePair(int id, uint uid)
		{
			id_encryptUid[id] = uid;
		}
		public void ReadAndParse()
		{
			var str = PlayerData.GetString(Key_PlayerData, string.Empty);
			var pairs = str.Split(Const.stringSplitSymble2, System.StringSplitOptions.RemoveEmptyEntries);
			if (pairs == null) return;
			foreach (var pair in pairs)
			{
				var idAndintKey = pair.Split(Const.stringSplitSymble1, System.StringSplitOptions.RemoveEmptyEntries);
				// Fragments without exactly two parts are skipped, but a malformed number makes
				// int.Parse or uint.Parse throw.
				if (idAndintKey.Length != 2) continue;
				AppendParsePair(int.Parse(idAndintKey[0]), uint.Parse(idAndintKey[1]));
			}
		}
		public Enumerator GetEnumerator()
		{
			return new Enumerator( id_encryptUid.GetEnumerator() );
		}
	}
}
