using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

// The start: runs the game-server and download-server stand-ins, does what the engine does with
// the first scene (the object holding SceneControl), runs frames and reads typed commands.
public static class Program
{
	const int BootFrameLimit = 3000;

	public static int Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		if (args.Length > 0 && args[0] == "gifttool")
			return GiftToolMain();
		using (GameServerStandIn.Start(SocketDriver.Port))
		using (StartDownloadServer())
		{
			Application.loadLevelHandler = LoadLevel;
			LoadLevel("loading");
			if (!ReadCommands())
				RunUntilStarted();
		}
		return 0;
	}

	// Runs the typed commands until quit or the end of the input; false when nothing was typed.
	static bool ReadCommands()
	{
		string line;
		bool typed = false;
		while (!Application.isQuitRequested && (line = Console.ReadLine()) != null)
		{
			typed = true;
			if (!Run(line.Trim()))
				break;
		}
		return typed;
	}

	// Loads the game's one scene: objects kept across loads (DontDestroyOnLoad) stay.
	public static void LoadLevel(string scene)
	{
		PlayerLoop.Reset(true);
		new GameObject("SceneControl").AddComponent<SceneControl>();
	}

	public static void RunUntilStarted()
	{
		for (int i = 0; i < BootFrameLimit && !Started(); i++)
			PlayerLoop.RunFrame();
	}

	// Start-up is over once the Home window shows.
	static bool Started()
	{
		if (UIControl.sWindows == null)
			return false;
		GameObject home = GameObject.Find("UIWindowMount/" + UIControl.sWindows[UIWindowId.Home]);
		return home != null && home.activeInHierarchy;
	}

	public static bool Run(string command)
	{
		string[] parts = command.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0)
			return true;
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "frames":
				int n;
				int.TryParse(arg, out n);
				for (int i = 0; i < n; i++)
					PlayerLoop.RunFrame();
				break;
			case "click":
				GameObject go = GameObject.Find(arg);
				if (go == null || !go.activeInHierarchy)
					Console.WriteLine("no object at " + arg);
				else
					UICamera.Click(go);
				PlayerLoop.RunFrame();
				break;
			case "screen":
				Console.Write(Screen());
				break;
			case "select":
				Select(arg);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("commands: frames N, click PATH, select PATH VALUE, screen, quit");
				break;
		}
		return true;
	}

	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		foreach (UIWidget w in UnityEngine.Object.FindObjectsOfType<UIWidget>().Where(x => x.gameObject.activeInHierarchy && x.enabled))
		{
			UILabel label = w as UILabel;
			UISprite sprite = w as UISprite;
			string value = label != null ? label.text : sprite != null ? "[" + sprite.spriteName + "]" : "";
			sb.AppendLine(PathOf(w.transform) + "  " + value);
		}
		return sb.ToString();
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	// Picks VALUE in the popup list at PATH, as a tap on that entry would.
	static void Select(string arg)
	{
		int sp = arg.LastIndexOf(' ');
		GameObject go = sp > 0 ? GameObject.Find(arg.Substring(0, sp)) : null;
		UIPopupList list = go != null && go.activeInHierarchy ? go.GetComponent<UIPopupList>() : null;
		string value = sp > 0 ? arg.Substring(sp + 1) : "";
		if (list == null)
			Console.WriteLine("no popup list at " + arg);
		else if (!list.items.Contains(value))
			Console.WriteLine("entries: " + string.Join(", ", list.items));
		else
			list.value = value;
		PlayerLoop.RunFrame();
	}

	// The gift tool, a second program: its scene is the view GiftTool/GiftTool (the object holding
	// GiftToolLogin, the editor and its dialogs). Its file server is the local one (Key_Local), the
	// download server.
	public static void StartGiftTool()
	{
		PlayerLoop.Reset(true);
		PlayerPrefs.SetInt(GiftTools.ConfigUpdateMgr.Key_Local, 1);
		UnityEngine.Object.Instantiate(Resources.Load<GameObject>("GiftTool/GiftTool")).name = "GiftTool";
	}

	// Start-up of the tool is over once the configs are synced and its loading label is hidden.
	static bool GiftToolStarted()
	{
		GameObject loading = GameObject.Find("GiftTool/Login/Loading");
		return loading == null || !loading.activeSelf;
	}

	static int GiftToolMain()
	{
		using (StartDownloadServer())
		{
			StartGiftTool();
			bool typed = ReadCommands();
			for (int i = 0; i < BootFrameLimit && !typed && !GiftToolStarted(); i++)
				PlayerLoop.RunFrame();
		}
		return 0;
	}

	// The download-server stand-in at the port of DownloadHost; null when another program runs it.
	public static DownloadServerStandIn StartDownloadServer()
	{
		return DownloadServerStandIn.Start(new Uri(DownloadHost.BaseUrl).Port, DownloadServerStandIn.Folder);
	}
}
