// Stand-in for the Unity engine: Application, PlayerPrefs, Debug, Screen, Input and the data folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
namespace UnityEngine {
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application {
		static string resDir;
		public static Action<string> loadLevelHandler = name => PlayerLoop.Reset(true);
		public static bool isQuitRequested;
		public static readonly List<string> openedUrls = new List<string>();
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static string loadedLevelName = "";
		public static int loadedLevel, targetFrameRate = 30;
		public static bool runInBackground;
		public static string version = "1.0", bundleIdentifier = "", unityVersion = "4.6.0", companyName = "", productName = "";

		// GAME_DATA_DIR, else ./data under the current directory.
		public static string dataFolder {
			get {
				string d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				d = Path.GetFullPath(string.IsNullOrEmpty(d) ? Path.Combine(Directory.GetCurrentDirectory(), "data") : d);
				Directory.CreateDirectory(d);
				return d;
			}
		}
		// GAME_RESOURCES_DIR, else the first folder named Resources walking up from the current directory, then from the program's folder.
		public static string resourcesFolder {
			get {
				string env = Environment.GetEnvironmentVariable("GAME_RESOURCES_DIR");
				if (!string.IsNullOrEmpty(env)) return Path.GetFullPath(env);
				if (resDir == null) resDir = Up(Directory.GetCurrentDirectory()) ?? Up(AppContext.BaseDirectory) ?? Path.Combine(Directory.GetCurrentDirectory(), "Resources");
				return resDir;
			}
		}
		static string Up(string d) {
			for (DirectoryInfo i = new DirectoryInfo(d); i != null; i = i.Parent) {
				string r = Path.Combine(i.FullName, "Resources");
				if (Directory.Exists(r)) return r;
			}
			return null;
		}
		public static string persistentDataPath { get { string p = Path.Combine(dataFolder, "persistent"); Directory.CreateDirectory(p); return p; } }
		/// <summary>
		/// Unity gives a separate cache folder, but this stub returns the persistent folder, so
		/// cached files land beside saved ones.
		/// </summary>
		public static string temporaryCachePath { get { return persistentDataPath; } }
		public static string dataPath { get { return Path.GetDirectoryName(resourcesFolder.TrimEnd('/', '\\')); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

		/// <summary>
		/// This only raises a flag for the host to read, while Unity closes the player.
		/// </summary>
		public static void Quit() { isQuitRequested = true; }
		public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("OpenURL " + url); }
		// Inside a frame the level loads when the frame ends; outside one, at once.
		public static void LoadLevel(string name) { if (PlayerLoop.inFrame) PlayerLoop.pendingLevel = name; else DoLoadLevel(name); }
		internal static void DoLoadLevel(string name) { loadedLevelName = name; if (loadLevelHandler != null) loadLevelHandler(name); }
		/// <summary>
		/// The index is loaded as a level named by its digits, so loadedLevelName becomes "2" for
		/// index 2, where Unity loads the scene at that build index. A load by name leaves
		/// loadedLevel unchanged here.
		/// </summary>
		public static void LoadLevel(int index) { loadedLevel = index; LoadLevel(index.ToString()); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, string[]> prefs;
		static string file { get { return Path.Combine(Application.dataFolder, "playerprefs.json"); } }
		static Dictionary<string, string[]> P {
			get {
				if (prefs == null) {
					try { prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)) : null; }
					catch (Exception e) { Debug.LogWarning("PlayerPrefs unreadable: " + e.Message); }
					if (prefs == null) prefs = new Dictionary<string, string[]>();
				}
				return prefs;
			}
		}
		// Drops the values held in memory so the next read comes from the file again.
		public static void Reload() { prefs = null; }
		/// <summary>
		/// Every set writes the whole file at once through Save, whereas Unity keeps changes in
		/// memory until Save or quitting.
		/// </summary>
		static void Set(string k, string t, string v) { P[k] = new[] { t, v }; Save(); }
		static string Get(string k, string t) { string[] v; return P.TryGetValue(k, out v) && v[0] == t ? v[1] : null; }
		public static void SetInt(string k, int v) { Set(k, "i", v.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetFloat(string k, float v) { Set(k, "f", v.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string k, string v) { Set(k, "s", v ?? ""); }
		public static int GetInt(string k, int d = 0) { string v = Get(k, "i"); return v == null ? d : int.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static float GetFloat(string k, float d = 0) { string v = Get(k, "f"); return v == null ? d : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string k, string d = "") { return Get(k, "s") ?? d; }
		public static bool HasKey(string k) { return P.ContainsKey(k); }
		public static void DeleteKey(string k) { if (P.Remove(k)) Save(); }
		public static void DeleteAll() { P.Clear(); Save(); }
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(P)); }
	}

	public static class Debug {
		public static bool isDebugBuild { get { return true; } }
		public static bool developerConsoleVisible;
		public static void Log(object m) { Console.WriteLine(m); }
		public static void Log(object m, Object context) { Log(m); }
		public static void LogFormat(string f, params object[] a) { Log(string.Format(f, a)); }
		public static void LogWarning(object m) { Console.WriteLine("Warning: " + m); }
		public static void LogWarning(object m, Object context) { LogWarning(m); }
		public static void LogError(object m) { Console.Error.WriteLine("Error: " + m); }
		public static void LogError(object m, Object context) { LogError(m); }
		public static void LogErrorFormat(string f, params object[] a) { LogError(string.Format(f, a)); }
		public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
		public static void LogException(Exception e, Object context) { LogException(e); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
		public static void Break() { }
	}

	public static class Screen {
		public static int width = 1280, height = 720;
		public static float dpi = 160;
		public static bool fullScreen = true, autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
		public static int sleepTimeout;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2 }
	// Input holds what the host feeds it: keys and buttons held, and pressed this frame.
	public static class Input {
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static bool multiTouchEnabled = true, anyKey, anyKeyDown;
		public static bool GetKey(KeyCode k) { return keysHeld.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return keysUp.Contains(k); }
		public static bool GetMouseButton(int b) { return keysHeld.Contains(KeyCode.Mouse0 + b); }
		public static bool GetMouseButtonDown(int b) { return keysDown.Contains(KeyCode.Mouse0 + b); }
		public static bool GetMouseButtonUp(int b) { return keysUp.Contains(KeyCode.Mouse0 + b); }
		/// <summary>
		/// Every axis reads 0 and every named button is never pressed, unlike Unity, which reads
		/// them from the Input Manager.
		/// </summary>
		public static float GetAxis(string name) { return 0; }
		public static bool GetButtonDown(string name) { return false; }
	}
}
