// Stand-in for the Unity engine: AssetBundle, whose bytes are one prefab in the view format.
using System.Text;
using System.Text.Json;
namespace UnityEngine {
	public class AssetBundle : Object {
		public Object mainAsset;
		// The bytes are the UTF-8 text of a prefab view; mainAsset is its template. Unreadable bytes give null.
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) {
			if (binary == null || binary.Length == 0) return null;
			try {
				GameObject main = Views.Prefab(Encoding.UTF8.GetString(binary), "AssetBundle");
				return new AssetBundle { mainAsset = main, name = main.name };
			} catch (JsonException e) { Debug.LogWarning("AssetBundle unreadable: " + e.Message); return null; }
		}
		public void Unload(bool all) { }
	}
}
