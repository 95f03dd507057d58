using UnityEngine;

/// <summary>
/// An item's icon. PreLoad loads its prefab ahead.
/// </summary>
public class UIItemIcon : MonoBehaviour
{
	public const string Path = "UI/UIItemIcon";

	public static GameObject prefab { get; private set; }

	public static void PreLoad()
	{
		if (prefab == null)
		{
			prefab = UIPrefabList.GetPrefab(Path);
		}
	}
}
