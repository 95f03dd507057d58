/*
 * Drives the gift editor screen from the EditorState state machine. Init checks for config updates
 * and moves to NotSelectVersion or NoData, and while the panel is shown the handlers registered in
 * OnShow turn the version popup, delete button and channel editor on and off per state. Picking a
 * version enters Loadding and starts a GiftDownloader, whose result flag decides between loading
 * the downloaded text, offering to create an empty config, or reporting failure. OnHide removes
 * every handler OnShow adds, so the two lists must stay paired.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

namespace GiftTools
{
	public class UIGiftTool : UIDisplayBase
	{
		[Header("版本")]
		[SerializeField]
		private UIPopupList popup;

		[SerializeField]
		private UIButton btnDeleteGift;

		[SerializeField]
		private UIChannelEditor channelEditor;

		private List<string> versionList;

		void Awake ()
		{
			// FileDownloadMgr is set up in Awake, before any version can be picked and a download
			// started.
			SetUp ();
			Clear ();
		}

		protected override void Init ()
		{
			// True means version data is available and moves to NotSelectVersion, whose handler
			// Refresh fills the popup; false moves to NoData.
			ConfigUpdateMgr.Instance.CheckUpdate (b => {
				if (b) {
					EditorState.Instance.ChangeState (State.NotSelectVersion);
				} else {
					EditorState.Instance.ChangeState (State.NoData);
				}
			});
		}

		protected override void OnShow ()
		{
			EditorState.Instance.eventsIn.RegistEvent (State.NoData, TipNotGotData);
			EditorState.Instance.eventsIn.RegistEvent (State.NotSelectVersion, Refresh);
			EditorState.Instance.eventsIn.RegistEvent (State.ViewState, OnViewState);
			EditorState.Instance.eventsIn.RegistEvent (State.Editing, OnEditingState);
			EditorState.Instance.eventsIn.RegistEvent (State.Loadding, OnLoading);
			// Registered on eventsOut rather than eventsIn, pairing OnLoadingEnd with OnLoading as
			// the exit side of Loadding.
			EditorState.Instance.eventsOut.RegistEvent (State.Loadding, OnLoadingEnd);
		}

		protected override void OnHide ()
		{
			EditorState.Instance.eventsIn.RemoveEvent (State.NoData, TipNotGotData);
			EditorState.Instance.eventsIn.RemoveEvent (State.NotSelectVersion, Refresh);
			EditorState.Instance.eventsIn.RemoveEvent (State.ViewState, OnViewState);
			EditorState.Instance.eventsIn.RemoveEvent (State.Editing, OnEditingState);
			EditorState.Instance.eventsIn.RemoveEvent (State.Loadding, OnLoading);
			EditorState.Instance.eventsOut.RemoveEvent (State.Loadding, OnLoadingEnd);
		}

		public void handleOnSelectVersion (UIPopupList list)
		{
			string selected = list.value;
			// Refresh sets the popup value to empty, so clearing the selection starts no download.
			if (string.IsNullOrEmpty (selected))
				return;

			EditorState.Instance.ChangeState (State.Loadding);

			// Flag 0 means the text was fetched and is loaded for viewing, 1 means the server has
			// no gifts for this version, 2 means the request failed; any other flag is only logged
			// and the state stays at Loadding.
			new GiftDownloader (selected, (int flag, string txt) => {
				switch (flag) {
				case 0:
					GiftEditor.Instance.Load (txt);
					GiftEditor.Instance.CurrentVersion = selected;
					EditorState.Instance.ChangeState (State.ViewState);
					break;
				case 1:
					// Until the dialog is answered the state stays at Loadding; yes starts editing
					// an empty config, no returns to version selection.
					UISelectDlg.ShowDlg ("服务器上暂无此版本对应礼包，是否新建礼包配置?", ok => {
						if (ok) {
							GiftEditor.Instance.CreateEmptyHashTable ();
							GiftEditor.Instance.CurrentVersion = selected;
							EditorState.Instance.ChangeState (State.Editing);
						}else {
							EditorState.Instance.ChangeState (State.NotSelectVersion);
						}
					});
					break;
				case 2:
					UITipSingleton.ShowText (string.Format ("获取v{0}礼包失败", selected));
					EditorState.Instance.ChangeState (State.NotSelectVersion);
					break;
				default:
					Debugger.LogError ("error flag : " + flag);
					break;
				}
			});
		}

		public void handleOnSelectChannel (UIPopupList list)
		{
		}

		public void handleOnUpdateConfig ()
		{
			ConfigUpdateMgr.Instance.CheckUpdate (b => {
				UITipSingleton.ShowText (ConfigUpdateMgr.Message);
				if (b) {
					EditorState.Instance.ChangeState (State.NotSelectVersion);
				}else {
					EditorState.Instance.ChangeState (State.NoData);
				}
			});
		}

		private void SetUp ()
		{
			FileDownloadMgr.SetUp ();
		}

		private void Refresh ()
		{
			Clear ();
			ResetVersionList (ConfigUpdateMgr.Instance.GetVersionList ());
			// Cleared so no version shows as picked after a refill.
			popup.value = string.Empty;
		}

		private void ResetVersionList (List<string> list)
		{
			versionList = list;
			popup.items.Clear ();

			if (list == null || list.Count == 0)
				return;

			foreach (var version in list) {
				// Entries may be paths; only the file name without extension is listed, and
				// entries giving an empty name are skipped.
				string name = Path.GetFileNameWithoutExtension (version);
				if (!string.IsNullOrEmpty (name)) {
					popup.items.Add (name);
				}
			}

			// Plain string sort, so for example "10" comes before "9".
			popup.items.Sort ();
		}

		void Clear ()
		{
			channelEditor.gameObject.SetActive (false);
			btnDeleteGift.gameObject.SetActive (false);
			popup.items.Clear ();
		}

		void TipNotGotData ()
		{
			Clear ();
			UITipSingleton.ShowText (ConfigUpdateMgr.Message);
		}

		void OnLoading ()
		{
			UIDownloading.Show ();
			// Disabling the popup's collider blocks picking another version while a download runs.
			popup.collider.enabled = false;
		}

		void OnLoadingEnd ()
		{
			UIDownloading.Hide ();
			popup.collider.enabled = true;
		}

		void OnViewState ()
		{
			popup.collider.enabled = true;
			btnDeleteGift.gameObject.SetActive (true);
			channelEditor.gameObject.SetActive (true);
		}

		void OnEditingState ()
		{
			// Unlike ViewState the popup stays locked while editing, so the version cannot be
			// switched mid-edit.
			popup.collider.enabled = false;
			btnDeleteGift.gameObject.SetActive (true);
			channelEditor.gameObject.SetActive (true);
		}
	}
}
