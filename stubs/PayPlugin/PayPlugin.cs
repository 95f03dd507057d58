// Stand-in for the Java pay plugin (com.util.PayUtil and the SDK's com.util.SDKControl.pay, checkApkMd5): every order is answered unpaid, the package check refused.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class PayPlugin
{
	/// <summary>The answer code sent back for an order; anything but 0 is "not paid".</summary>
	public const int Unpaid = 1;
	/// <summary>One line per call.</summary>
	public static readonly List<string> Recorded = new List<string>();
	static string sListener;

	[ModuleInitializer]
	internal static void RegisterPlugin()
	{
		AndroidJavaObject.Register("com.util.PayUtil", typeof(PayPlugin));
		AndroidJavaObject.Register("com.util.SDKControl", typeof(PayPlugin));
	}

	static void Record(string call) { lock (Recorded) Recorded.Add(call); }

	/// <summary>The plugin object; the game object named listener hears the pay results.</summary>
	public static PayPlugin Instance(string listener)
	{
		sListener = listener;
		return new PayPlugin();
	}

	/// <summary>The plugin object, its listener as set before.</summary>
	public static PayPlugin Instance() { return new PayPlugin(); }

	/// <summary>As the Java side does: the listener gets "paycode|result" in OnPayResult.</summary>
	static void Answer(string paycode)
	{
		GameObject go = sListener == null ? null : GameObject.Find(sListener);
		if (go != null)
			go.SendMessage("OnPayResult", paycode + "|" + Unpaid);
	}

	public void Order(string paycode) { Record("Order " + paycode); Answer(paycode); }
	public static void pay(string paycode, string extra) { Record("pay " + paycode); Answer(paycode); }
	/// <summary>The SDK's package check: this is no signed package, so it is refused (0).</summary>
	public static int checkApkMd5(string key) { Record("checkApkMd5 " + key); return 0; }
	public int GetDefaultID() { return 0; }
	public int exitGameUseChannel() { return 0; }
	public void ExitGame() { Record("ExitGame"); Application.Quit(); }
	public void SDKLogin() { Record("SDKLogin"); }
	public void GamePause() { Record("GamePause"); }
	public void MoreGame() { Record("MoreGame"); }
}
