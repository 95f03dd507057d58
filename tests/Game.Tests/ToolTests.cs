/*
 * Checks fetching newer files from a download server and the gift tool's config sync, each against
 * a server that serves a fresh temporary folder. The constructor points the data folder and the
 * served folder at new paths through environment variables and starts the server; Dispose restores
 * the old values and stops it, so later tests read the earlier folders again. Put writes a file
 * into the served folder, and RunUntil runs frames until a condition holds.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// Versioned downloads and the gift tool against the download-server stand-in serving a temporary folder.
public class ToolTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance per test, so each test serves its own folder.
	/// </summary>
	readonly string root = Path.Combine(Path.GetTempPath(), "dl-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Saved so Dispose can put them back.
	/// </summary>
	readonly string oldRoot = Environment.GetEnvironmentVariable(DownloadServerStandIn.FolderEnvName);
	readonly string oldData = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
	readonly DownloadServerStandIn server;

	public ToolTests()
	{
		// Downloads go to a data folder of this class's own, so other tests keep the built-in files.
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", TestSetup.NewDataFolder());
		Environment.SetEnvironmentVariable(DownloadServerStandIn.FolderEnvName, root);
		server = Program.StartDownloadServer();
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable(DownloadServerStandIn.FolderEnvName, oldRoot);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", oldData);
		server.Dispose();
	}

	void Put(string path, string text)
	{
		path = Path.Combine(root, path);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, text);
	}

	/// <summary>
	/// Waits up to 3000 frames with a 10 ms sleep each, about 30 s, then asserts the condition.
	/// </summary>
	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 3000 && !done(); i++)
		{
			PlayerLoop.RunFrame();
			Thread.Sleep(10);
		}
		Assert.True(done());
	}

	[Fact]
	public void NewerServerFilesAreFetchedAndStored()
	{
		string game = "dalvivo/Dalvivo_Android/";
		// Lists Notify and Dynamic at version 2 so both are fetched as newer.
		Put(game + "Version.txt", "Notify=2\nDynamic=2\n");
		Put(game + "Notify.txt", "Server notice");
		Put(game + CompileConfig.Instance.bundleVersion + "/Dynamic/packs.xml", "<packs/>");
		Put(game + "AssetBundles/version.txt", "notify_act.unity3d=5\n");
		Put(game + "AssetBundles/notify_act.unity3d",
			"{\"name\":\"notify_act\",\"components\":[{\"type\":\"VersionActivity\",\"fields\":{\"valid\":true}}]}");
		// Fresh checks, as after a restart, leaving the other managers as they are.
		Program.LoadLevel("loading");
		FileVersionMgr.Instance.Purge();
		NotifyActSystem.Instance.PrePurge();
		NotifyActSystem.Instance.Purge();
		NotifySystem.Instance.PrePurge();
		NotifyActSystem.Instance.Init();
		NotifyActSystem.Instance.Start();
		// The handlers record the notice text and whether any dynamic load changed a file, and are
		// removed after the wait so later tests do not feed them.
		string notice = null;
		Action<string> onText = t => notice = t;
		NotifySystem.Instance.RefreshNotify += onText;
		NotifySystem.Instance.Start();
		bool changed = false;
		Action<bool> onDynamic = c => changed |= c;
		DynamicResources.OnFinish += onDynamic;
		DynamicResources.Load("packs.xml", null);

		RunUntil(() => notice == "Server notice" && changed && NotifyActSystem.Instance.enable);
		NotifySystem.Instance.RefreshNotify -= onText;
		DynamicResources.OnFinish -= onDynamic;
		// Fetched files land under the persistent data path, which here is this class's own data
		// folder.
		Assert.Equal("<packs/>", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Dynamic", "packs.xml")));
		Assert.Contains("Notify=2", TextReadAndWrite.ConvertBytesToString(TextReadAndWrite.LoadFromPersistenPath("Version.txt")));
	}

	[Fact]
	public void ActivityNoticeShowsItsPictureAndCloses()
	{
		string bundles = "dalvivo/Dalvivo_Android/AssetBundles/";
		// The served bundle adds a texture path so the notice has a picture to show.
		Put(bundles + "version.txt", "notify_act.unity3d=6\n");
		Put(bundles + "notify_act.unity3d",
			"{\"name\":\"notify_act\",\"components\":[{\"type\":\"VersionActivity\",\"fields\":{\"valid\":true,\"tex\":\"Notice/act\"}}]}");
		// A fresh notice system, as after a restart, hears the start's bundle check.
		Program.LoadLevel("loading");
		NotifyActSystem.Instance.PrePurge();
		NotifyActSystem.Instance.Purge();
		NotifyActSystem.Instance.Init();
		NotifyActSystem.Instance.Start();
		Program.RunUntilStarted();
		RunUntil(() => NotifyActSystem.Instance.enable);

		// Dispatching the notify event opens the activity notice.
		EventDispatchers.Dispatch(EventKeys.EventKey_Notify, null);
		Program.Run("frames 1");
		Assert.Contains("UIDlgMount/Notice_Activity/Picture", Program.Screen());
		Program.Run("click UIDlgMount/Notice_Activity/Close");
		Assert.DoesNotContain("Notice_Activity", Program.Screen());
	}

	[Fact]
	public void GiftToolSyncsConfigsAndCreatesAMissingVersion()
	{
		// GiftTools/md5.json lists one file to fetch; GiftTool/md5.json lists two version configs,
		// which fill the version list.
		Put("GiftTools/md5.json", "{\"v1/Dynamic/packs.xml\":\"a1\"}");
		Put("GiftTools/v1/Dynamic/packs.xml", "<packs/>");
		Put("GiftTool/md5.json", "{\"1.0.json\":\"m1\",\"2.0.json\":\"m2\"}");
		Put("GiftTool/1.0.json", "{}");
		Put("GiftTool/2.0.json", "{}");
		Program.StartGiftTool();
		GameObject loading = GameObject.Find("GiftTool/Login/Loading");
		// The Loading object hides once the sync has ended.
		RunUntil(() => !loading.activeSelf);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "GiftTools/v1/Dynamic/packs.xml")));

		Program.Run("click GiftTool/Login/Open");
		UIPopupList versions = GameObject.Find("GiftTool/Editor/Version").GetComponent<UIPopupList>();
		RunUntil(() => versions.items.Count == 2);
		// Choosing 2.0 asks for confirmation in a dialog, and Ok loads that version.
		Program.Run("select GiftTool/Editor/Version 2.0");
		RunUntil(() => Program.Screen().Contains("GiftTool/Select/Dlg/Text"));
		Program.Run("click GiftTool/Select/Dlg/Ok");
		Assert.Contains("Gift(Clone)#4/Name  新手礼包", Program.Screen());
		Assert.Equal("2.0", GiftTools.GiftEditor.Instance.CurrentVersion);

		// A listed file missing from the server or come empty ends the loading and is fetched again
		// at the next start.
		string more = Path.Combine(Application.persistentDataPath, "GiftTools/v1/Dynamic/more.xml");
		Put("GiftTools/md5.json", "{\"v1/Dynamic/packs.xml\":\"a1\",\"v1/Dynamic/more.xml\":\"b1\"}");
		// Three rounds: the file absent from the server, served empty, then with content; after
		// each start the stored copy matches what was served, empty in the first two.
		foreach (string served in new[] { null, "", "<more/>" })
		{
			if (served != null)
				Put("GiftTools/v1/Dynamic/more.xml", served);
			Program.StartGiftTool();
			loading = GameObject.Find("GiftTool/Login/Loading");
			RunUntil(() => !loading.activeSelf);
			Assert.Equal(served ?? "", File.ReadAllText(more));
		}
	}
}
