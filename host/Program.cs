using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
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
		using (StartGameServer())
		using (StartDownloadServer())
		{
			Application.loadLevelHandler = LoadLevel;
			LoadLevel("loading");
			if (!ReadCommands())
				RunUntilStarted();
		}
		return 0;
	}

	// The game-server stand-in on its port; null when another program already serves there: this one
	// joins that server.
	static GameServerStandIn StartGameServer()
	{
		try
		{
			return GameServerStandIn.Start(SocketDriver.Port);
		}
		catch (SocketException e) when (e.SocketErrorCode == SocketError.AddressAlreadyInUse)
		{
			Console.WriteLine("game server already on port " + SocketDriver.Port + ": joining it");
			return null;
		}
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
			case "press":
				GameObject go = At(arg);
				if (go == null)
					Console.WriteLine("no object at " + arg);
				else if (parts[0] == "click")
					UICamera.Click(go);
				else
					UICamera.Press(go);
				PlayerLoop.RunFrame();
				break;
			case "release":
				UICamera.Release();
				PlayerLoop.RunFrame();
				break;
			case "type":
				Type(arg);
				break;
			case "pause":
			case "resume":
				PlayerLoop.SendApplicationPause(parts[0] == "pause");
				PlayerLoop.RunFrame();
				break;
			case "screen":
				Console.Write(Screen());
				break;
			case "select":
				Select(arg);
				break;
			case "swipe":
				Swipe(arg);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("commands: frames N, click PATH, press PATH, release, type PATH TEXT, select PATH VALUE, swipe left|right|up|down, pause, resume, screen, quit");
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

	// Each step is the object's name, with "#k" when it is the k-th active object of that name
	// among its siblings (k > 1).
	static string PathOf(Transform t)
	{
		int k = Active(t.parent == null ? Roots() : t.parent.Cast<Transform>(), t.name).IndexOf(t) + 1;
		string step = k > 1 ? t.name + "#" + k : t.name;
		return t.parent == null ? step : PathOf(t.parent) + "/" + step;
	}

	static IEnumerable<Transform> Roots()
	{
		return GameObject.GetSceneObjects().Select(g => g.transform).Where(t => t.parent == null);
	}

	static List<Transform> Active(IEnumerable<Transform> siblings, string name)
	{
		return siblings.Where(t => t.name == name && t.gameObject.activeInHierarchy).ToList();
	}

	// The active object at a path as Screen prints it; hidden objects are passed over.
	public static GameObject At(string path)
	{
		IEnumerable<Transform> level = Roots();
		Transform t = null;
		foreach (string step in path.Split('/'))
		{
			int k, h = step.LastIndexOf('#');
			if (h <= 0 || !int.TryParse(step.Substring(h + 1), out k))
			{
				k = 1;
				h = step.Length;
			}
			t = Active(level, step.Substring(0, h)).Skip(k - 1).FirstOrDefault();
			if (t == null)
				return null;
			level = t.Cast<Transform>();
		}
		return t.gameObject;
	}

	// Types TEXT into the text field at PATH (or the one holding it) and submits it, as the
	// keyboard's return key does.
	static void Type(string arg)
	{
		UIInput input = null;
		int end = -1;
		do
		{
			end = arg.IndexOf(' ', end + 1);
			GameObject go = At(end < 0 ? arg : arg.Substring(0, end));
			input = go != null ? go.GetComponentInParent<UIInput>() : null;
		}
		while (input == null && end >= 0);
		if (input == null)
			Console.WriteLine("no text field at " + arg);
		else
		{
			input.value = end < 0 ? "" : arg.Substring(end + 1);
			input.Submit();
		}
		PlayerLoop.RunFrame();
	}

	// Picks VALUE in the popup list at PATH, as a tap on that entry would.
	static void Select(string arg)
	{
		int sp = arg.LastIndexOf(' ');
		GameObject go = sp > 0 ? At(arg.Substring(0, sp)) : null;
		UIPopupList list = go != null ? go.GetComponent<UIPopupList>() : null;
		string value = sp > 0 ? arg.Substring(sp + 1) : "";
		if (list == null)
			Console.WriteLine("no popup list at " + arg);
		else if (!list.items.Contains(value))
			Console.WriteLine("entries: " + string.Join(", ", list.items));
		else
			list.value = value;
		PlayerLoop.RunFrame();
	}

	// Swipes a finger 100 pixels across the screen in the direction named.
	static void Swipe(string direction)
	{
		switch (direction)
		{
			case "left": UICamera.Swipe(new Vector2(-100f, 0f)); break;
			case "right": UICamera.Swipe(new Vector2(100f, 0f)); break;
			case "up": UICamera.Swipe(new Vector2(0f, 100f)); break;
			case "down": UICamera.Swipe(new Vector2(0f, -100f)); break;
			default: Console.WriteLine("swipe left, right, up or down"); break;
		}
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
