/*
 * Supplies notification text under the version key Notify, from a downloaded file, a cached copy
 * in persistent storage, or a bundled resource. Each change is reported through a callback passed
 * to the constructor. A successful download resets a display counter in PlayerData and records the
 * local version. The cached copy is shown only while that counter stays within PluginActive's
 * notifyCount.
 */
using System;
using UnityEngine;

namespace NSNotifySystem
{
	class NotifyText : IVersionStrategy
	{
		const string Key_Notify_Version = "Notify";

		#region override IVersionStgy
		public string key { get { return Key_Notify_Version; } }

		public void ServerValid()
		{
			string url = FileDownloadMgr.DefaultPath + "/" + fileName + ".txt";
			FileDownloadMgr.Download(url, cb_onNotifyDownFinish, 3f);
		}

		public void LocalValid()
		{
            int count = PlayerData.GetInt("NotifyCount",1);

            Debugger.Log("notifyCount"+count);
            // With notifyCount 3, counts 1, 2 and 3 load the cached text and increment the
            // counter, and the fourth call clears the text.
            if (count > PluginActive.Instance.notifyCount)
            {
                this.text = string.Empty;
                return;
            }
            else
            {
                PlayerData.SetInt("NotifyCount", count + 1);
            }

            byte[] bytes = TextReadAndWrite.LoadFromPersistenPath(fileName);
			if (bytes == null || bytes.Length == 0)
				return;

			this.text = TextReadAndWrite.ConvertBytesToString(bytes);
		}

		public void DefaultValid()
		{
			TextAsset ta = TextReadAndWrite.LoadFromResources(fileName);
			if (ta == null)
				return;

			this.text = ta.text;
		}

		public void ServerNull()
		{
			TextReadAndWrite.DeleteFromPersistenPath(fileName);
			FileVersionMgr.Instance.WriteLocalVersion_Version(this);
		}
		#endregion

		void cb_onNotifyDownFinish(DownloadResult ret, WWW www)
        {
			if (ret != DownloadResult.Success)
				return;

            PlayerData.SetInt("NotifyCount",1);
			this.text = www.text;

			TextReadAndWrite.WriteToPersistentPath(fileName, www.bytes);

			FileVersionMgr.Instance.WriteLocalVersion_Version(this);
		}

		#region util
		string _text;
		public string text 
		{
			get { return _text; }
			protected set
			{
				// The callback fires only when the value actually changes, so reloading identical
				// text raises no update.
				if (_text != value) 
				{
					_text = value;
					if (OnUpdateText != null)
						OnUpdateText();
				}
			}
		}
		static string fileName { get { return Key_Notify_Version; } }

		System.Action OnUpdateText;
		public NotifyText(System.Action updateText)
		{
			OnUpdateText = updateText;
		}
		#endregion
	}
}
